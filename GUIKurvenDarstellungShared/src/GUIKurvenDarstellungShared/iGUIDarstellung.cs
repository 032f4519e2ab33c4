using System;
using System.Windows.Forms;
using static KanalBeschreibung.KanalBeschreibung;
using NetzwerkVerbindungShared;
using DatenbankVerbindungShared;
using System.Globalization;

namespace GUIKurvenDarstellungShared
{
  /// <summary>
  /// Schnittstelle für alle Anzeigeelemente
  /// </summary>
  public interface iGUIDarstellung
  {
    /// <summary>
    /// Erstellt eine Gui-Schnittstelle
    /// </summary>
    Control GUIAnzeigeGenerieren();

    /// <summary>
    /// Gibt zurück ob die Darstellung Live ist
    /// </summary>
    bool LiveAnzeige();

    /// <summary>
    /// Gibt den Zeitpunkt der letzten Aktualisierung zurück
    /// </summary>
    DateTime? LetztesUpdate();

		/// <summary>
		/// Fügt einen Kanal zum aktuellen Interface hinzu
		/// </summary>
		/// <param name="in_Kanal"></param>
		/// <returns>den verwendeten Index</returns>
		long KanalHinzufügen(Kanal in_Kanal);

		/// <summary>
		/// Anzahl von Kanäle die maximal angezeigt werden können
		/// </summary>
		long AnzahlDerMaximalMöglichenKanäle { get; }

		/// <summary>
		/// Die Aktuellen Kanäle wieder zurück geben oder neue Zuweisen
		/// </summary>
		Kanal[] AktiveKanäle
		{
			// Die Schnittstelle legt keine Obergrenze für die Länge dieses Arrays fest. Wie Arrays
			// mit mehr Einträgen als AnzahlDerMaximalMöglichenKanäle, leere Arrays oder null
			// behandelt werden, entscheidet die jeweilige Implementierung. Aufrufer sollten sich
			// daher nicht darauf verlassen, dass ein Wert unverändert übernommen wird.
			get;
			// Ein neu zugewiesenes Array steht neben KanalHinzufügen, das einzelne Kanäle
			// hinzufügt und einen Index zurückgibt. Ob zuvor gelieferte Indizes nach einer
			// Zuweisung noch gültig sind, legt diese Schnittstelle nicht fest.
			set;
		}

    /// <summary>
    /// Setzt den aktuellen Interval für Liveaktiv
    /// </summary>
    /// <param name="in_dbl_IntervalZeit">die Intervallzeit</param>
    void IntervalZeit(double in_dbl_IntervalZeit);

    /// <summary>
    /// Gibt den aktuellen Interval für Liveaktiv zurück
    /// </summary>
    double IntervalZeit();

    /// <summary>
    /// Anzeige neu Zeichnen lassen
    /// </summary>
    void AnsichtNeuZeichnen();

    /// <summary>
    /// Gibt die aktuell Verwendete Datenbankverbindung zurück
    /// </summary>
    iDatenbankVerbindung DatenbankVerbindung();

    /// <summary>
    /// Setzt die aktuell Verwendete Datenbankverbindung
    /// </summary>
    /// <param name="in_DatenBankVerbindung">die Datenbankverbindung</param>
    void DatenbankVerbindung(iDatenbankVerbindung in_DatenBankVerbindung);

    /// <summary>
    /// Setzt oder gibt Authentifizierung zurück
    /// </summary>
    Authentifizierung AktuelleAuthentifizierung { get; set; }

    /// <summary>
    /// Gibt das aktuell gesezte Sprachkennzeichen zurück
    /// </summary>
    CultureInfo Sprache();

    /// <summary>
    /// Sprache für die Anzeige setzen
    /// </summary>
    /// <param name="in_Sprache">die Sprache</param>
    void Sprache(CultureInfo in_Sprache);


    /// <summary>
    /// wenn das Fenster zum Anzeigen geöffnet wird, dann verwenden Sie 
    /// in_Formular.Text = EmpfohleneFensterÜberschrift()
    /// </summary>
    string EmpfohleneFensterÜberschrift();

		/// <summary>
		/// den Namen des Interfaces zurück geben
		/// </summary>
		string InterfaceName { get; }

  }
}
