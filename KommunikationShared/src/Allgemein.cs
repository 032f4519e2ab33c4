using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;


namespace KommunikationShared
{
    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void ÜbertragungEventHandler(Object sender, ÜbertragungEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void SchnittstellenStatusGeändertEventHandler(Object sender, SchnittstellenStatusGeändertEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void SchnittstelleGefundenEventHandler(Object sender, SchnittstelleGefundenEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void ModulGefundenEventHandler(Object sender, ModulGefundenEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void SchaltModulGefundenEventHandler(Object sender, SchaltModulGefundenEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void KanalGefundenEventHandler(Object sender, KanalGefundenEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void ModulSucheBeendetEventHandler(Object sender, ModulSucheBeendetEventArgs e);

    /// <summary>
    /// Ereignisdelegate/EventHandler mit einem benutzerdefinierten Typ als übergebenen Parametern
    /// </summary>
    /// <param name="sender">Absender des Ereignisses</param>
    /// <param name="e">Ereignisdaten als benutzerdefinierter EventArgs-Typ</param>
    public delegate void AufzeichnungsThreadBeendetEventHandler(Object sender, AufzeichnungsThreadBeendetEventArgs e);

    /// <summary>
    /// Struktur der Status-Meldungen
    /// </summary>
    public enum PluginStatus
    {
        /// <summary>
        /// The numbers are set explicitly, so values that may be stored or passed on keep their
        /// meaning if members are reordered.
        /// </summary>
        SchnittstelleBereit = 0,
        SchnittstelleGeöffnet = 1,
        SchnittstelleGeschlossen = 2,
        SchnittstellenFehlerKonnteNichtGeöffnetWerden = 3,
        SchnittstellenFehlerBereitsInBenutzung = 4,
        /// <summary>
        /// Left at 20 rather than the next number, leaving room for more specific errors in
        /// between.
        /// </summary>
        AllgemeinerFehler = 20
    }

    /// <summary>
    /// Helpers shared by all plug-ins for building their entry in the selection list.
    /// </summary>
    public static class Allgemein
    {
        /// <summary>
        /// erzeugt den Dictionary-Eintrag für die ComboBox und lokalisiert diesen auch, falls möglich
        /// </summary>
        /// <param name="in_Type">Typ der Klasse</param>
        /// <param name="in_GUID">GUID der Klasse</param>
        /// <param name="in_Sprache">Sprache, in die der Name übersetzt werden soll</param>
        /// <returns>Dictionary-Eintrag aus GUID x lokalisierter Name der Klasse</returns>
        public static DictionaryEntry ComboBoxEintragGenerieren(Type in_Type, Guid in_GUID, CultureInfo in_Sprache)
        {
            // Name des Plugins, ohne Übersetzung der Klassenname
            string str_EingabeText = in_Type.Name;
            // The namespace of the plug-in type, not its assembly name, gives the XML file name,
            // so a plug-in must keep its description file named after its namespace.
            string str_PlugInName = in_Type.Namespace;
            // Relative to the program's start folder, for example a namespace Foo gives
            // StartupPath + "\Plugins\Foo.XML".
            string str_Dateiname = System.Windows.Forms.Application.StartupPath + "\\Plugins\\" + str_PlugInName + ".XML";

            // With no file the class name is used as the entry text, so a plug-in still shows up
            // without any description file.
            if (File.Exists(str_Dateiname))
            {
                XmlTextReader xmlTxtRd = new XmlTextReader(str_Dateiname);
                // A null resolver keeps the reader from loading external DTDs or entities
                // referenced in the file.
                xmlTxtRd.XmlResolver = null;
                try
                {
                    while (xmlTxtRd.Read())
                    {
                        if (xmlTxtRd.NodeType == XmlNodeType.Element)
                        {
                            switch (xmlTxtRd.Name)
                            {
                                // VERSION, GUID and NAME attributes are read but the values are
                                // not used, so they have no effect on the result.
                                case "VERSION":
                                    if (xmlTxtRd.HasAttributes)
                                    {
                                        while (xmlTxtRd.MoveToNextAttribute())
                                        {
                                            string str_Version = xmlTxtRd.Name;
                                            string str_Wert = xmlTxtRd.Value;
                                        }
                                    }
                                    break;
                                case "GUID":
                                    if (xmlTxtRd.HasAttributes)
                                    {
                                        while (xmlTxtRd.MoveToNextAttribute())
                                        {
                                            string str_GUID = xmlTxtRd.Name;
                                            string str_Wert = xmlTxtRd.Value;
                                        }
                                    }
                                    break;
                                case "NAME":
                                    if (xmlTxtRd.HasAttributes)
                                    {
                                        while (xmlTxtRd.MoveToNextAttribute())
                                        {
                                            string str_Name = xmlTxtRd.Name;
                                            string str_Wert = xmlTxtRd.Value;
                                        }
                                    }
                                    break;
                                // Each SPRACHE attribute name is a culture name such as de-DE, and
                                // its value is the display text for that culture.
                                case "SPRACHE":
                                    if (xmlTxtRd.HasAttributes)
                                    {
                                        while (xmlTxtRd.MoveToNextAttribute())
                                        {
                                            string strAttribut = xmlTxtRd.Name;
                                            string strWert = xmlTxtRd.Value;

                                            // Compared with the full culture name only, so a
                                            // neutral culture such as de does not match de-DE. If
                                            // several SPRACHE elements match, the last one wins.
                                            if (strAttribut == in_Sprache.ToString())
                                            {
                                                str_EingabeText = strWert;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A parse error is reported and not thrown again, so the entry falls back to
                    // the text found so far or to the class name.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, typeof(Allgemein), MethodInfo.GetCurrentMethod(), ex);
                }
                finally
                {
                    if (xmlTxtRd != null)
                    {
                        // Always closes the file, also after an error, so the file is not left
                        // locked.
                        xmlTxtRd.Close();
                    }
                }
            }

            // The key is in_Type.GUID, not the in_GUID parameter, so a GUID given by the caller is
            // not used.
            return new DictionaryEntry(in_Type.GUID, str_EingabeText);
        }
    }
}
