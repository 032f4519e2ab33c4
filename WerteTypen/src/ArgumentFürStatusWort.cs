using System;
using System.Linq;

namespace WerteTypen
{
   /// <summary>
   /// Content enums used for messaging within the library or marshaling to the UI via StatusWortInhaltsDeklarationen.
   /// Siehe daraufhin die Beschreibung der Messaging unter 
   /// /// @cond DOCUMENTATION  -> Message P R O T O C O L (short): <i>sender</i> <i>reciever</i> <ACTION> <i>contents</i> \n 
   /// doku -> hier: /// @cond UML
   /// @endcond
   /// </summary>
   public enum RückgabeType: short
   {
      /// <summary>
      /// Float (Single).
      /// </summary>
      Float = 0,
      /// <summary>
      /// Float[] (Single-array)
      /// </summary>
      FloatArray = 1,
      /// <summary>
      /// Integer (Set of integer).
      /// </summary>
      Integer = 10,
      /// <summary>
      /// Calculation result is an Integer-Array that can be marshaled into a SAFEARRAY.
      /// This Resultcode only has to be set if the result is marshaled directly from the UI procedure
      /// contained in the .NET-DLL to the.
      /// </summary>
      IntegerArray = 11,
      /// <summary>
      /// Calculation result is a String.
      /// </summary>
      String = 100,
      /// <summary>
      /// Calculation result is a String-Array that can be marshaled into a SAFEARRAY.
      /// This Resultcode only has to be set if the result is marshaled directly from the UI procedure
      /// contained in the .NET-DLL to the .
      /// </summary>
      StringArray = 101,
      /// <summary>
      /// Error code.
      /// </summary>
      FehlerCode = 250, 
   }
}
