/*
 * Builds a combo-box entry for a type by pairing the GUID declared on the type's assembly with a
 * display name. The name starts as the type's own name and is replaced by a localized name read
 * from an XML file in the application's Plugins folder, when that file exists and holds an
 * attribute for the requested culture.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace GUIKurvenDarstellungShared
{
    public static class Allgemein
    {
        /// <summary>
        /// Returns an entry whose key is the assembly GUID (Guid.Empty if none) and whose value is
        /// the chosen name, so callers can identify a plugin and show a readable label.
        /// </summary>
        public static System.Collections.DictionaryEntry ComboBoxEintragGenerieren(Type in_Type, CultureInfo in_Sprache)
        {
            // Stays Guid.Empty when the assembly carries no GuidAttribute.
            Guid Eintrag_GUID = default(Guid);
            object[] attributes = in_Type.Assembly.GetCustomAttributes(typeof(GuidAttribute), false);
            
            // Only the first GuidAttribute found is used.
            if ((attributes != null) && (attributes.Length >= 1))
            {
                // Wert ermitteln über den folgenden Cast
                if (attributes[0].GetType() == typeof(GuidAttribute))
                {
                    GuidAttribute GA = attributes[0] as GuidAttribute;

                    // The Guid constructor throws FormatException if the attribute text is not a
                    // valid GUID, and nothing in this method catches it.
                    Eintrag_GUID = new Guid(GA.Value);
                }
            }
            string EName = in_Type.Name;
            // For a type in namespace "Foo.Bar" this resolves to StartupPath\Plugins\Foo.Bar.XML.
            string SekName = Path.Combine(Application.StartupPath, "Plugins", in_Type.Namespace + ".XML");
            if (File.Exists(SekName) == true)
            {
                XmlTextReader r = new XmlTextReader(SekName);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                r.XmlResolver = null;
                // If the XML is malformed, reading stops at the error and EName keeps the last
                // name found before it, or the type name.
                try
                {
                    // Scans the whole document forward and only looks at element nodes.
                    while (r.Read())
                    {
                        switch (r.NodeType)
                        {
                            case XmlNodeType.Element: // Node is an element.
                                string FarbName = r.Name;
                                switch (FarbName)
                                {
                                    case "VERSION":
                                        if (r.HasAttributes == true)
                                        {
                                            while (r.MoveToNextAttribute())
                                            {
                                                string AttributName = r.Name;
                                                string AttributValue = r.Value;
                                            }
                                        }
                                        break;

                                    case "GUID":
                                        if (r.HasAttributes == true)
                                        {
                                            while (r.MoveToNextAttribute())
                                            {
                                                string AttributName = r.Name;
                                                string AttributValue = r.Value;
                                            }
                                        }
                                        break;

                                    case "NAME":
                                        if (r.HasAttributes == true)
                                        {
                                            while (r.MoveToNextAttribute())
                                            {
                                                string AttributName = r.Name;
                                                string AttributValue = r.Value;
                                            }
                                        }
                                        break;

                                    case "SPRACHE":
                                        if (r.HasAttributes == true)
                                        {
                                            while (r.MoveToNextAttribute())
                                            {
                                                string AttributName = r.Name;
                                                string AttributValue = r.Value;
                                                // Matches the attribute name against the culture
                                                // name, e.g. in_Sprache "de-DE" and an attribute
                                                // de-DE="Kurve" sets EName to "Kurve". If several
                                                // SPRACHE attributes match, the last one read wins.
                                                if (AttributName == in_Sprache.ToString())
                                                {
                                                    EName = AttributValue;
                                                }
                                            }
                                        }
                                        break;
                                }  // switch farbname
                                // This break ends the element case, and the loop then continues
                                // with the next node.
                                break;

                        } //switch
                    } //while

                }
                catch (Exception) { }
                finally { if (r != null) r.Close(); }
            }
            // jetzt ComboBoxeintrag Generieren

            return new System.Collections.DictionaryEntry(Eintrag_GUID, EName);
        }

    }
}
