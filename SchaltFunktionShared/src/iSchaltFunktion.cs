#region using

using System.Data.SqlTypes;
using System.Globalization;
using System.Windows.Forms;
using DatenbankVerbindungShared;


#endregion


namespace SchaltFunktionShared
{
	/// <summary>
	/// Interface für Schaltfunktionen
	/// </summary>
  public interface iSchaltFunktion
	{
		#region Properties

	  /// <summary>
	  /// Zugriffsmethoden für d. Konfigurationsstring
	  /// </summary>
	  string KonfigurationsString { get; }

		/// <summary>
		/// Zugriffsmethoden für die Datenbankverbindung
		/// </summary>
		iDatenbankVerbindung DatenbankVerbindung { set; }

		#endregion


		#region Methoden

    /// <summary>
    /// Gibt den Namen d. Schaltfunktion d. jeweiligen Sprache zurück
    /// </summary>
    string NameDerSchaltFunktion();

    /// <summary>
    /// Gibt d. aktuelle Sprache zurück
    /// </summary>
    CultureInfo Sprache();

    /// <summary>
    /// Setzt die Sprache der Benutzeroberfläche
    /// </summary>
    void Sprache(CultureInfo in_CultureInfo);

	  /// <summary>
	  /// Erzeugt die Benutzeroberfläche
	  /// </summary>
	  UserControl SchaltKanalKonfiguration(string in_str_InitialisierungsString);

	  /// <summary>
	  /// Führt die Schaltfunktion aus
	  /// </summary>
	  bool FunktionAuswerten(out double out_dbl_FunktionsWert);

    /// <summary>
    /// Gibt true zurück, wenn sich an Anzeigekanal irgendetwas geändert hat.
    /// </summary>
    /// <returns> true bei Änderung der Einstellungen des Kanals, ansonsten false</returns>
    bool KanalZustandHatSichGeändert();

    #endregion

	}
}
