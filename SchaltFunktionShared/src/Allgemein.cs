/*
 * Builds a combo box entry for a plugin type: a DictionaryEntry keyed by the type's GUID whose
 * value is a display name, by default the type's short name. An XML file in the Plugins folder
 * under the startup path, named after the type's namespace, can replace that name. This happens
 * when a SPRACHE element has an attribute whose name equals the requested culture's name. Errors
 * while reading are passed to the error reporting and leave the name found so far.
 */
#region using

using System;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DatenbankVerbindungShared;


#endregion



namespace SchaltFunktionShared
{
	/// <summary>
	/// Zusammenfassung für Allgemein.
	/// </summary>
   public static class Allgemein
	{
		#region statische Funktionen

		public static DictionaryEntry ComboBoxEintragGenerieren(Type in_Type, Guid in_GUID, CultureInfo in_Sprache)
		{
			#region Variablen

			// Default display name, returned unchanged when the file is missing or no SPRACHE
			// attribute matches.
			string str_Name = in_Type.Name;

			#endregion


			#region Übersetzungsdatei auswerten

			// Pfad zur Übersetzungsdatei ermitteln
			string str_fqn_DateiPfad = Application.StartupPath + @"\Plugins\" 
			  + in_Type.Namespace + ".XML";

			if (File.Exists(str_fqn_DateiPfad))
			{
				// XML Reader öffnen
				XmlTextReader c_XMLTextReader = new XmlTextReader(str_fqn_DateiPfad);
				// With no resolver, external entities or DTDs referenced by the file are not
				// fetched.
				c_XMLTextReader.XmlResolver = null;

				try
				{
					while (c_XMLTextReader.Read() == true)
					{
						if (c_XMLTextReader.NodeType == XmlNodeType.Element)
						{
							switch (c_XMLTextReader.Name)
							{
									#region Versionstag
								case "VERSION":

									if (c_XMLTextReader.HasAttributes == true)
									{
										while (c_XMLTextReader.MoveToNextAttribute() == true)
										{
											switch (c_XMLTextReader.Name)
											{

												#region Attribute
												default:
													string s_name = c_XMLTextReader.Name;
													string s_value = c_XMLTextReader.Value;
													break;
												#endregion

											}
										}
									}
									break;

									#endregion 


									#region GUID-Tag
								case "GUID":

									if (c_XMLTextReader.HasAttributes == true)
									{
										while (c_XMLTextReader.MoveToNextAttribute() == true)
										{
											switch (c_XMLTextReader.Name)
											{

												#region Attribute
												default:
													string s_name = c_XMLTextReader.Name;
													string s_value = c_XMLTextReader.Value;
													break;
												#endregion

											}
										}
									}
									break;
									#endregion 


									#region NAME-Tag
								case "NAME":

									if (c_XMLTextReader.HasAttributes == true)
									{
										while (c_XMLTextReader.MoveToNextAttribute() == true)
										{
											switch (c_XMLTextReader.Name)
											{

												#region Attribute
												default:
													string s_name = c_XMLTextReader.Name;
													string s_value = c_XMLTextReader.Value;
													break;
												#endregion

											}
										}
									}
									break;
									#endregion 


									#region SPRACHE-Tag
								case "SPRACHE":
									if (c_XMLTextReader.HasAttributes == true)
									{
										while (c_XMLTextReader.MoveToNextAttribute() == true)
										{
											string s_name = c_XMLTextReader.Name;
											string s_value = c_XMLTextReader.Value;

											// Case-sensitive match on the culture name, e.g.
											// culture de-DE matches an attribute de-DE="Schalter"
											// and yields "Schalter"; if several SPRACHE elements
											// match, the last one read wins.
											if (s_name == in_Sprache.ToString())
											{
												str_Name = s_value;
											}
										}
									}
									break;
									#endregion 
							}
						}
					}
				}
				catch (Exception c_Exception)
				{
					// The exception is reported rather than rethrown, so the method still returns
					// an entry.
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
						null,
						typeof(iSchaltFunktion),
						MethodInfo.GetCurrentMethod(),
						c_Exception,
						false);
				}
				finally
				{
					// Closes the file on both the normal and the error path.
					if (c_XMLTextReader != null)
						c_XMLTextReader.Close();
				}
			}
			#endregion

			// The key comes from the type's GUID.
			return new DictionaryEntry(in_Type.GUID, str_Name);
		}

		#endregion
	}
}
