namespace WerteTypen
 {  
   /// <summary>
   /// This enumeration is used to propagate the role according to the
   /// order sent to GetWert between the library and the UI.
   /// On UI side this relates to the ComboBoxEintrag.... Values
   /// in the CB\GeräteKonfiguration\cbGeräte.
   /// </summary>
   public enum WerteTyp : short
   {
      /// <summary>
      /// Tag <i>AnzeigeAktuellerWert</i>.
      /// </summary>
      AnzeigeAktuellerWert = 0,
      // Dieselbe Größe unter den Namen der übrigen Teile
      Anzeigewert = AnzeigeAktuellerWert, AnzeigeWert = AnzeigeAktuellerWert, Displaywert = AnzeigeAktuellerWert, Messwert = AnzeigeAktuellerWert, eAnzeigeMesswert = AnzeigeAktuellerWert, i32_RohWert = AnzeigeAktuellerWert,
      /// <summary>
      /// Tag <i>AnzeigeMinWert</i>.
      /// </summary>
      AnzeigeMinWert = 1,
      // Dieselbe Größe unter den Namen der übrigen Teile
      AnzeigeBereichMin = AnzeigeMinWert, AnzeigeBereichMinWert = AnzeigeMinWert, AnzeigeBereichMinimum = AnzeigeMinWert, KanalAnzeigeBereichMin = AnzeigeMinWert, eAnzeigeBereichMinWert = AnzeigeMinWert, eAnzeigeMin = AnzeigeMinWert,
      /// <summary>
      /// Tag <i>AnzeigeMaxWert</i>
      /// </summary>
      AnzeigeMaxWert = 2,
      // Dieselbe Größe unter den Namen der übrigen Teile
      AnzeigeBereichMax = AnzeigeMaxWert, AnzeigeBereichMaxWert = AnzeigeMaxWert, AnzeigeBereichMaximum = AnzeigeMaxWert, KanalAnzeigeBereichMax = AnzeigeMaxWert, eAnzeigeBereichMaxWert = AnzeigeMaxWert, eAnzeigeMax = AnzeigeMaxWert,
      /// <summary>
      /// Tag <i>AnzeigeEinheit</i>
      /// </summary>
      AnzeigeEinheit = 3,
      // Dieselbe Größe unter den Namen der übrigen Teile
      Einheit = AnzeigeEinheit, MessGröße = AnzeigeEinheit, eAnzeigeEinheit = AnzeigeEinheit, Skalierung = AnzeigeEinheit,
      /// <summary>
      /// Tag <i>AnzeigeMessart</i>
      /// </summary>
      AnzeigeMessart = 4,
      // Dieselbe Größe unter den Namen der übrigen Teile
      AnzeigeMessArt = AnzeigeMessart, Messart = AnzeigeMessart, MessArt = AnzeigeMessart, eAnzeigeMessart = AnzeigeMessart,
      /// <summary>
      /// Tag <i>AlarmMinWert</i>
      /// </summary>
      AlarmMinWert = 10,
      // Dieselbe Größe unter den Namen der übrigen Teile
      AlarmMin = AlarmMinWert, AlarmMinGrenze = AlarmMinWert, AlarmMinGrenzeLesen = AlarmMinWert, AlarmMinimum = AlarmMinWert, eAlarmMinWert = AlarmMinWert, i32_AlarmMin = AlarmMinWert,
      /// <summary>
      /// Tag <i>AlarmMaxWert</i>
      /// </summary>
      AlarmMaxWert = 11,
      // Dieselbe Größe unter den Namen der übrigen Teile
      AlarmMax = AlarmMaxWert, AlarmMaxGrenze = AlarmMaxWert, AlarmMaximum = AlarmMaxWert, eAlarmMaxWert = AlarmMaxWert, i32_AlarmMax = AlarmMaxWert,
      /// <summary>
      /// Tag <i>AlarmVerzögerung</i>
      /// </summary>
      AlarmVerzögerung = 12,
      // Dieselbe Größe unter den Namen der übrigen Teile
      eAlarmverzögerungszeit = AlarmVerzögerung, i32_AlarmVerzögerung = AlarmVerzögerung,
      /// <summary>
      /// Tag <i>StatusCode</i>
      /// </summary>
      StatusCode = 20,
      // Dieselbe Größe unter den Namen der übrigen Teile
      eStatuscode = StatusCode,
      /// <summary>
      /// Tag <i>SchaltausgangKanalSetzen</i>
      /// </summary>
      SchaltausgangKanalSetzen = 30,
      // Dieselbe Größe unter den Namen der übrigen Teile
      WertSchaltAusgangSetzen = SchaltausgangKanalSetzen, SchaltAusgang = SchaltausgangKanalSetzen,
      /// <summary>
      /// Tag <i>MaxMessbereich</i>
      /// </summary>
      MaxMessBereich = 40,
      // Dieselbe Größe unter den Namen der übrigen Teile
      MessBereichMax = MaxMessBereich, MessBereichMaxWert = MaxMessBereich, MessbereichMax = MaxMessBereich, MessbereichMaximum = MaxMessBereich, ModulBereichMaximum = MaxMessBereich, eMessBereichMaxWert = MaxMessBereich,
      /// <summary>
      /// Tag <i>MinMessbereich</i>
      /// </summary>
      MinMessBereich = 41,
      // Dieselbe Größe unter den Namen der übrigen Teile
      MessBereichMin = MinMessBereich, MessBereichMinWert = MinMessBereich, MessbereichMin = MinMessBereich, MessbereichMinimum = MinMessBereich, ModulBereichMinimum = MinMessBereich, eMessBereichMinWert = MinMessBereich,
      /// <summary>
      /// Tag <i>MessBereichEinheit</i>
      /// </summary>
      MessBereichEinheit = 42,
      // Dieselbe Größe unter den Namen der übrigen Teile
      MessEinheit = MessBereichEinheit, MessbereichEinheit = MessBereichEinheit, ModulMessGröße = MessBereichEinheit, eMessEinheit = MessBereichEinheit,
      /// <summary>
      /// Tag <i>MessBereichMessart</i>
      /// </summary>
      MessBereichMessart = 43,
      // Dieselbe Größe unter den Namen der übrigen Teile
      MessMessart = MessBereichMessart, ModulMessArt = MessBereichMessart, eMessMessart = MessBereichMessart,
      /// <summary>
      /// Tag <i>GeräteTyp</i>
      /// </summary>
      GeräteTyp = 50,
      /// <summary>
      /// Tag <i>GeräteBezeichner</i>
      /// </summary>
      GeräteBezeichner = 51,
      // Dieselbe Größe unter den Namen der übrigen Teile
      Bezeichner = GeräteBezeichner,
      /// <summary>
      /// Tag <i>Schnittstelle</i>: Abfrage der Schnittstelle selbst
      /// </summary>
      Schnittstelle = 52,
      /// <summary>
      /// Tag <i>eSysInit</i>: Systeminitialisierung aller Module
      /// </summary>
      eSysInit = 60,
      /// <summary>
      /// Tag <i>eEnde</i>: Ende der Abfragereihe eines Kanals
      /// </summary>
      eEnde = 99,
      /// <summary>
      /// Tag <i>ModuleImAuslieferungsZustandErkennen</i>
      /// </summary>
      ModuleImAuslieferungsZustandErkennen = 255,  
   }
}
