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
      /// <summary>
      /// Tag <i>AnzeigeMinWert</i>.
      /// </summary>
      AnzeigeMinWert = 1,
      /// <summary>
      /// Tag <i>AnzeigeMaxWert</i>
      /// </summary>
      AnzeigeMaxWert = 2,
      /// <summary>
      /// Tag <i>AnzeigeEinheit</i>
      /// </summary>
      AnzeigeEinheit = 3,
      /// <summary>
      /// Tag <i>AnzeigeMessart</i>
      /// </summary>
      AnzeigeMessart = 4,
      /// <summary>
      /// Tag <i>AlarmMinWert</i>
      /// </summary>
      AlarmMinWert = 10,
      /// <summary>
      /// Tag <i>AlarmMaxWert</i>
      /// </summary>
      AlarmMaxWert = 11,
      /// <summary>
      /// Tag <i>AlarmVerzögerung</i>
      /// </summary>
      AlarmVerzögerung = 12,
      /// <summary>
      /// Tag <i>StatusCode</i>
      /// </summary>
      StatusCode = 20,
      /// <summary>
      /// Tag <i>SchaltausgangKanalSetzen</i>
      /// </summary>
      SchaltausgangKanalSetzen = 30,
      /// <summary>
      /// Tag <i>MaxMessbereich</i>
      /// </summary>
      MaxMessBereich = 40,
      /// <summary>
      /// Tag <i>MinMessbereich</i>
      /// </summary>
      MinMessBereich = 41,
      /// <summary>
      /// Tag <i>MessBereichEinheit</i>
      /// </summary>
      MessBereichEinheit = 42,
      /// <summary>
      /// Tag <i>MessBereichMessart</i>
      /// </summary>
      MessBereichMessart = 43,
      /// <summary>
      /// Tag <i>GeräteTyp</i>
      /// </summary>
      GeräteTyp = 50,
      /// <summary>
      /// Tag <i>GeräteBezeichner</i>
      /// </summary>
      GeräteBezeichner = 51,
      /// <summary>
      /// Tag <i>ModuleImAuslieferungsZustandErkennen</i>
      /// </summary>
      ModuleImAuslieferungsZustandErkennen = 255,  
   }
}
