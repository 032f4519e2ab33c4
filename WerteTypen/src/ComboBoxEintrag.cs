/// @cond CODE


namespace WerteTypen
{
   /// <summary>
   /// Entry of a combo box holding a display text, a name and an attached object.
   /// </summary>
   public class ComboBoxEintrag
   {
      private object priv_o_Tag;
      private string priv_str_Text;
      private string priv_str_Name;

      /// <summary>
      /// Creates an entry with name, display text and attached object.
      /// </summary>
      public ComboBoxEintrag(string in_str_Name, string in_str_Text, object in_o_Tag)
      {
         priv_str_Name = in_str_Name;
         priv_o_Tag = in_o_Tag;
         priv_str_Text = in_str_Text;
      }

      /// <summary>
      /// Creates an entry with display text and attached object; the name is the type name.
      /// </summary>
      public ComboBoxEintrag(string in_str_Text, object in_o_Tag)
      {
         // The name here is the runtime type name of this object, so every entry built this way
         // gets the same name; callers that look entries up by name should use the three-argument
         // constructor.
         priv_str_Name = GetType().ToString();
         priv_o_Tag = in_o_Tag;
         priv_str_Text = in_str_Text;
      }

      /// <summary>
      /// Creates an entry whose name is also its display text.
      /// </summary>
      public ComboBoxEintrag(string in_str_Name)
      {
         // Tag stays null with this constructor, and the Tag setter ignores null, so once set it
         // can never be cleared back to null.
         priv_str_Name = in_str_Name;
         priv_str_Text = in_str_Name;
      }

      /// <summary>
      /// Attached object; null values are ignored.
      /// </summary>
      public object Tag
      {
         get
         {
            return priv_o_Tag;
         }
         set
         {
            // Null is silently dropped rather than stored, so assigning null keeps the previous
            // object.
            if (value != null)
            {
               priv_o_Tag = value;
            }
         }
      }

      /// <summary>
      /// Name of the entry; null values are ignored.
      /// </summary>
      public string Name
      {
         get
         {
            return priv_str_Name;
         }
         set
         {
            if (value != null)
            {
               priv_str_Name = value;
            }
         }
      }

      /// <summary>
      /// Display text of the entry; null values are ignored.
      /// </summary>
      public string Text
      {
         get
         {
            return priv_str_Text;
         }
         set
         {
            if (value != null)
            {
               priv_str_Text = value;
            }
         }
      }

      /// <summary>
      /// Returns the display text.
      /// </summary>
      public override string ToString()
      {
         // Combo boxes show ToString, so the visible text is Text; if Text was never set this
         // returns null.
         return priv_str_Text;
      }
   }

   /// <summary>
   /// Kinds of nodes, modules and channels.
   /// </summary>
   public enum ModulTyp : short
   {
      /// <summary>
      /// Knoten.
      /// </summary>
      Knoten = 0,
      /// <summary>
      /// Channels of kind Kanal belong to a Modul.
      /// </summary>
      Modul = 10,
      /// <summary>
      /// A channel must be contained to a ModulTyp Modul
      /// </summary>
      Kanal = 11,
      SchaltModul = 20,
      /// <summary>
      /// Switching channels pair with SchaltModul the same way, one above their module value.
      /// </summary>
      SchaltModulKanal = 21,
   }
}

/// @endcond CODE
