using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

using Ressourcen = Lokalisierung.Properties.Resources;

namespace Lokalisierung
{
    /// <summary>
    /// Zentrale Lokalisierung des Messsystems: die eingestellte Sprache, die Texte für Einheiten,
    /// Messarten, Fehler- und Statusmeldungen sowie die Bilder der Oberfläche.
    /// Die Texte liegen in Properties\Resources.resx (Deutsch, neutrale Sprache) und in den
    /// Satelliten-Assemblies (z. B. en-GB\Lokalisierung.resources.dll).
    /// </summary>
    public static class Lokalisierung
    {
        #region Sprache

        private static CultureInfo priv_Sprache;

        /// <summary>
        /// Die Sprache aller Texte dieser Bibliothek. Solange keine Sprache gesetzt ist (oder null
        /// gesetzt wurde), gilt die CurrentUICulture des aufrufenden Threads.
        /// </summary>
        public static CultureInfo Sprache
        {
            get
            {
                return priv_Sprache ?? CultureInfo.CurrentUICulture;
            }
            set
            {
                priv_Sprache = value;
                Ressourcen.Culture = value;
            }
        }

        /// <summary>
        /// Liefert den Text zu einem Enum-Wert aus den Ressourcen. Der Schlüssel ist
        /// Gruppe + Name des Wertes, z. B. "Einheiten_GradCelsius".
        /// </summary>
        /// <param name="in_str_Gruppe">Präfix des Ressourcenschlüssels</param>
        /// <param name="in_Wert">Der Enum-Wert</param>
        /// <returns>Der Text in der eingestellten Sprache, oder null für unbekannte Werte</returns>
        private static string TextZumWert(string in_str_Gruppe, Enum in_Wert)
        {
            // Ein nicht definierter Wert ergibt als Name nur seine Zahl; dazu gibt es keinen
            // Schlüssel, also null.
            return Ressourcen.ResourceManager.GetString(in_str_Gruppe + in_Wert.ToString(), Ressourcen.Culture);
        }

        #endregion

        #region Bilder

        /// <summary>
        /// Skaliert ein Bild auf die gewünschte Größe.
        /// </summary>
        /// <param name="in_Bild">Das Ausgangsbild</param>
        /// <param name="in_Größe">Die gewünschte Größe in Pixel</param>
        /// <returns>Ein neues Bild in der gewünschten Größe; bei null oder einer leeren Größe das Ausgangsbild</returns>
        public static Image BildSkalieren(Image in_Bild, Size in_Größe)
        {
            if ((in_Bild == null) || (in_Größe.Width <= 0) || (in_Größe.Height <= 0))
            {
                return in_Bild;
            }
            return new Bitmap(in_Bild, in_Größe);
        }

        /// <summary>
        /// Platzhalter für die Bilder der Oberfläche: ein leeres, transparentes Bild 16x16.
        /// Jeder Aufruf liefert ein neues Bild, wie ein ResourceManager.
        /// </summary>
        private static Image LeeresBild()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Die Bilder der Oberfläche (Baumansicht, Tabellen, Logo).
        /// </summary>
        public static class Images
        {
            public static Image PlusFürTreeView
            {
                get { return LeeresBild(); }
            }
            public static Image MinusFürTreeView
            {
                get { return LeeresBild(); }
            }
            public static Image Computer
            {
                get { return LeeresBild(); }
            }
            /// <summary>
            /// Das Programmlogo (Begrüßungsfenster, Info-Fenster).
            /// </summary>
            public static Image netIllustrator
            {
                get { return LeeresBild(); }
            }

            /// <summary>
            /// Liefert das Symbol des Modultyps zu einer Seriennummer.
            /// </summary>
            /// <param name="in_dec_SerienNummer">Die Seriennummer des Moduls</param>
            public static Image IconVonModulTyp(decimal in_dec_SerienNummer)
            {
                return LeeresBild();
            }

            /// <summary>
            /// Symbole für Meldungen.
            /// </summary>
            public static class Meldung
            {
                public static Image Kritisch
                {
                    get { return LeeresBild(); }
                }
                public static Image Warnung
                {
                    get { return LeeresBild(); }
                }
                public static Image AufzeichnungGewählt
                {
                    get { return LeeresBild(); }
                }
                public static Image AufzeichnungLäuft
                {
                    get { return LeeresBild(); }
                }
            }

            /// <summary>
            /// Symbole der Kanal- und Schnittstellenbeschreibung.
            /// </summary>
            public static class Beschreibung
            {
                public static Image Fehler
                {
                    get { return LeeresBild(); }
                }
                public static Image Schnittstelle
                {
                    get { return LeeresBild(); }
                }
            }

            /// <summary>
            /// Symbole der Modularten.
            /// </summary>
            public static class Module
            {
                public static Image Schaltmodul
                {
                    get { return LeeresBild(); }
                }
            }
        }

        #endregion

        #region Einheiten

        /// <summary>
        /// Die Einheiten der Messwerte. Der Bus liefert den Einheiten-Code als Zahl.
        /// </summary>
        public static class Einheiten
        {
            /// <summary>
            /// Einheiten-Codes, wie sie die Module liefern.
            /// </summary>
            public enum _enum : long
            {
                Unbekannt = 0,
                unbekannt = Unbekannt,
                GradCelsius = 1,
                GradFahrenheit = 2,
                ProzentRelativeFeuchte = 10,
                Millibar = 21,
                Hektopascal = 23,
                MeterProSekunde = 50,
            }

            public static string MilliSekunde
            {
                get { return Ressourcen.Einheiten_MilliSekunde; }
            }
            public static string Sekunde
            {
                get { return Ressourcen.Einheiten_Sekunde; }
            }
            public static string Minute
            {
                get { return Ressourcen.Einheiten_Minute; }
            }
            public static string Stunde
            {
                get { return Ressourcen.Einheiten_Stunde; }
            }
            public static string Tag
            {
                get { return Ressourcen.Einheiten_Tag; }
            }
            public static string Unbekannt
            {
                get { return Ressourcen.Einheiten_Unbekannt; }
            }

            /// <summary>
            /// Liefert den Text zu einem Einheiten-Code.
            /// </summary>
            /// <param name="in_i64_Einheit">Der Einheiten-Code; null gilt als unbekannt</param>
            /// <returns>Der Text der Einheit, für unbekannte Codes der Text von Unbekannt</returns>
            public static string GetString(long? in_i64_Einheit)
            {
                if (in_i64_Einheit == null)
                {
                    return Unbekannt;
                }
                return GetString((_enum)in_i64_Einheit.Value);
            }

            /// <summary>
            /// Liefert den Text zu einer Einheit.
            /// </summary>
            /// <param name="in_Einheit">Die Einheit</param>
            /// <returns>Der Text der Einheit, für unbekannte Werte der Text von Unbekannt</returns>
            public static string GetString(_enum in_Einheit)
            {
                return TextZumWert("Einheiten_", in_Einheit) ?? Unbekannt;
            }

            /// <summary>
            /// Liefert das Symbol einer Einheit.
            /// </summary>
            /// <param name="in_Einheit">Die Einheit</param>
            public static Image Icon(_enum in_Einheit)
            {
                return LeeresBild();
            }
        }

        #endregion

        #region Messarten

        /// <summary>
        /// Die Messarten der Kanäle. Der Bus liefert den Messart-Code als Zahl.
        /// </summary>
        public static class Messarten
        {
            /// <summary>
            /// Messart-Codes, wie sie die Module liefern.
            /// </summary>
            public enum _enum : long
            {
                Unbekannt = 0,
                Temperatur = 1,
                RelativeFeuchte = 2,
                Taupunkt = 3,
                Druck = 4,
                Strömungsgeschwindigkeit = 5,
            }

            public static string Unbekannt
            {
                get { return Ressourcen.Messarten_Unbekannt; }
            }
            /// <summary>
            /// Bezeichnung der Zeitachse.
            /// </summary>
            public static string Zeit
            {
                get { return Ressourcen.Messarten_Zeit; }
            }

            /// <summary>
            /// Liefert den Text zu einem Messart-Code.
            /// </summary>
            /// <param name="in_i64_Messart">Der Messart-Code; null gilt als unbekannt</param>
            /// <returns>Der Text der Messart, für unbekannte Codes der Text von Unbekannt</returns>
            public static string GetString(long? in_i64_Messart)
            {
                if (in_i64_Messart == null)
                {
                    return Unbekannt;
                }
                return GetString((_enum)in_i64_Messart.Value);
            }

            /// <summary>
            /// Liefert den Text zu einer Messart.
            /// </summary>
            /// <param name="in_Messart">Die Messart</param>
            /// <returns>Der Text der Messart, für unbekannte Werte der Text von Unbekannt</returns>
            public static string GetString(_enum in_Messart)
            {
                return TextZumWert("Messarten_", in_Messart) ?? Unbekannt;
            }
        }

        #endregion

        #region FehlerMeldungen

        /// <summary>
        /// Die Fehlercodes der Kanäle und Schnittstellen und ihre Texte.
        /// </summary>
        public static class FehlerMeldungen
        {
            /// <summary>
            /// Fehlercodes, wie sie das Kanalmodell speichert. Die Fehlernummern des Busses sind dort
            /// positiv (-38 des Treibers wird 38); ein Fehlerwert im Messwert (Treibercode -36) steht
            /// als Code ab 1000 darin.
            /// </summary>
            public enum _enum : long
            {
                const_FehlerCode_FehlerFreierMesswert = 0,
                KeinModulAnDieserAdresse = 23,
                FunktionWirdNichtUnterstützt = 38,
                Messwertfehler1000 = 1000,
                Messwertfehler1001 = 1001,
                Messwertfehler1100 = 1100,
                Messwertfehler1101 = 1101,
                UngültigerMesswert = 1200,
                Statusfehler2001 = 2001,
                Statusfehler2002 = 2002,
                KonnteSchnittstelleNichtInitialisieren = 100000001,
                BefehlsPufferÜbergelaufen = 100000011,
            }

            /// <summary>
            /// Anfangswert des Fehlercodes eines Kanals, solange noch kein Wert gelesen wurde.
            /// </summary>
            public const _enum Fehlercode2001UnbekannterFehler = _enum.Statusfehler2001;

            /// <summary>
            /// Die Schnittstelle konnte nicht initialisiert werden.
            /// </summary>
            public const _enum KonnteSchnittstelleNichtInitialisieren = _enum.KonnteSchnittstelleNichtInitialisieren;

            public static string WertAusserhalbDesGueltigenBereichs
            {
                get { return Ressourcen.FehlerMeldungen_WertAusserhalbDesGueltigenBereichs; }
            }

            /// <summary>
            /// Liefert den Text zu einem Fehlercode.
            /// </summary>
            /// <param name="in_i64_FehlerCode">Der Fehlercode; negative Treibercodes gelten wie die positiven</param>
            /// <returns>Der Fehlertext, für unbekannte Codes "Fehler" mit der Nummer</returns>
            public static string GetText(long in_i64_FehlerCode)
            {
                return TextZumWert("FehlerMeldungen_", GetEnum(in_i64_FehlerCode))
                    ?? string.Format(Ressourcen.FehlerMeldungen_FehlerX, in_i64_FehlerCode);
            }

            /// <summary>
            /// Liefert den Text zu einem Fehlercode.
            /// </summary>
            /// <param name="in_FehlerCode">Der Fehlercode</param>
            public static string GetText(_enum in_FehlerCode)
            {
                return GetText((long)in_FehlerCode);
            }

            /// <summary>
            /// Wandelt einen Fehlercode in den Enum-Wert. Negative Treibercodes werden wie im
            /// Kanalmodell positiv (-38 wird 38).
            /// </summary>
            /// <param name="in_i64_FehlerCode">Der Fehlercode</param>
            public static _enum GetEnum(long in_i64_FehlerCode)
            {
                return (_enum)((in_i64_FehlerCode < 0) ? -in_i64_FehlerCode : in_i64_FehlerCode);
            }
        }

        #endregion

        #region SystemStatus

        /// <summary>
        /// Der Systemstatus eines Kanals ist ein Bitfeld; mehrere Zustände werden mit OR verknüpft.
        /// Bit 1 und 2 sind die Alarme, die die Schaltfunktion überwacht (1 Max., 2 Min., 3 beide).
        /// </summary>
        public static class SystemStatus
        {
            public const long SystemStatusÜberMaxAlarm = 1;
            public const long SystemStatusUnterMinAlarm = 2;
            public const long SytemStatusÜberMessBereich = 4;
            public const long SytemStatusUnterMessBereich = 8;

            /// <summary>
            /// Liefert den Text zu einem Statuscode: die Texte aller gesetzten Bits, durch Komma
            /// getrennt.
            /// </summary>
            /// <param name="in_i64_StatusCode">Der Statuscode</param>
            /// <returns>Der Statustext; leer für 0</returns>
            public static string GetText(long in_i64_StatusCode)
            {
                List<string> Texte = new List<string>();
                if ((in_i64_StatusCode & SystemStatusÜberMaxAlarm) != 0)
                {
                    Texte.Add(Ressourcen.SystemStatus_ÜberMaxAlarm);
                }
                if ((in_i64_StatusCode & SystemStatusUnterMinAlarm) != 0)
                {
                    Texte.Add(Ressourcen.SystemStatus_UnterMinAlarm);
                }
                if ((in_i64_StatusCode & SytemStatusÜberMessBereich) != 0)
                {
                    Texte.Add(Ressourcen.SystemStatus_ÜberMessBereich);
                }
                if ((in_i64_StatusCode & SytemStatusUnterMessBereich) != 0)
                {
                    Texte.Add(Ressourcen.SystemStatus_UnterMessBereich);
                }
                // Bits ohne eigenen Text werden als Zahl angezeigt.
                long i64_Rest = in_i64_StatusCode & ~(SystemStatusÜberMaxAlarm | SystemStatusUnterMinAlarm | SytemStatusÜberMessBereich | SytemStatusUnterMessBereich);
                if (i64_Rest != 0)
                {
                    Texte.Add(string.Format(Ressourcen.SystemStatus_StatusX, i64_Rest));
                }
                return string.Join(", ", Texte);
            }
        }

        #endregion

        #region MelgungsGruppen

        /// <summary>
        /// Meldungen nach Gruppen. Die Werte sind die Codes, die der Bustreiber direkt liefert.
        /// </summary>
        public static class MelgungsGruppen
        {
            public enum FehlerMeldungen : long
            {
                /// <summary>
                /// Treibercode -38 (0xFFDA): Funktion wird vom Modul nicht unterstützt.
                /// </summary>
                FehlerK06_Meldung = -38,
                KonnteSchnittstelleNichtInitialisieren = (long)Lokalisierung.FehlerMeldungen._enum.KonnteSchnittstelleNichtInitialisieren,
                KeinPegelwandlerFürKommunikationsSchnittstelleVorhanden = 100000002,
            }
        }

        #endregion
    }
}
