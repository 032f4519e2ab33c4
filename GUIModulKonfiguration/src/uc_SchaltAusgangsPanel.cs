/*
 * Builds the configuration view for one switching output channel: it loads switching-function
 * plugin types from the Plugins folder, lists them in the combo box and shows the chosen plugin's
 * configuration control below it. The constructor scans the plugin assemblies once. It fills the
 * list through UpdatePluginComboBox and preselects the function already assigned to the channel.
 * Choosing another entry creates a fresh plugin instance and swaps its control into the middle
 * table row. The handler on the combo box is detached during every programmatic change, so that
 * rebuilding or preselecting does not run the swap logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using SchaltFunktionShared;
using static KanalBeschreibung.KanalBeschreibung.SchaltModul;
using Lokalisierung.Properties;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Übersicht über einen einzelnen Schaltausgangskanal
    /// </summary>
    public partial class uc_SchaltAusgangsPanel: UserControl
    {
        #region privat

        /// <summary>
        /// Entries currently bound as the combo box DataSource; a new list is built on every
        /// rebuild rather than being modified in place.
        /// </summary>
        private ArrayList priv_ArrayFürPluginComboBox;
        /// <summary>
        /// Plugin types found by the constructor, in file and type order; this order fixes the
        /// combo box order, so an index stays valid across rebuilds.
        /// </summary>
        List<Type> priv_SchaltFunktionsPluginsTypen = new List<Type>();
        SchaltAusgang priv_SchaltAusgang;
        /// <summary>
        /// Either the function already assigned to the channel or a new instance created when the
        /// user picks an entry; callers read it through Selected_Plugin.
        /// </summary>
        iSchaltFunktion priv_Selected_Plugin;

        /// <summary>
        /// Aktualisiert die comboBoxItemsSource der cb_GewählteAusgangsFunktion
        /// </summary>
        private void UpdatePluginComboBox()
        {
            if (priv_SchaltFunktionsPluginsTypen != null)
            {
                // The rebuild touches the control, so it is wrapped in a delegate that can be
                // marshalled to the UI thread.
                MethodInvoker Aktualisiere = () =>
                                                {
                                                    // Replacing the DataSource and the index raises
                                                    // SelectedIndexChanged, which would otherwise remove
                                                    // and recreate the plugin control.
                                                    cb_GewählteAusgangsFunktion.SelectedIndexChanged -=
                                                        new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
                                                    int SelIndex = -1;
                                                    priv_ArrayFürPluginComboBox = new ArrayList();
                                                    // Only a real selection is remembered; with nothing
                                                    // selected, -1 is kept and later shows the
                                                    // placeholder text.
                                                    if (cb_GewählteAusgangsFunktion.SelectedItem != null)
                                                    {
                                                        SelIndex = cb_GewählteAusgangsFunktion.SelectedIndex;
                                                    }

                                                    foreach (Type PluginTyp in priv_SchaltFunktionsPluginsTypen)
                                                    {
                                                        // Display texts are produced for the current
                                                        // Sprache, so calling this again after a culture
                                                        // change relabels the entries.
                                                        priv_ArrayFürPluginComboBox.Add(
                                                            SchaltFunktionShared.Allgemein.ComboBoxEintragGenerieren(
                                                                PluginTyp, PluginTyp.GUID, Sprache));
                                                    }

                                                    if (priv_ArrayFürPluginComboBox != null)
                                                    {
                                                        // Each item is read as a DictionaryEntry elsewhere:
                                                        // Key holds the plugin type GUID and Value holds the
                                                        // shown text.
                                                        cb_GewählteAusgangsFunktion.DisplayMember = "Value";
                                                        cb_GewählteAusgangsFunktion.ValueMember = "Key";
                                                        cb_GewählteAusgangsFunktion.DataSource = priv_ArrayFürPluginComboBox;
                                                    }

                                                    // Restores the old position by index. Because the
                                                    // type list order does not change, selecting index 2
                                                    // before a language switch selects the same plugin
                                                    // afterwards, now with translated text.
                                                    cb_GewählteAusgangsFunktion.SelectedIndex = SelIndex;

                                                    if (SelIndex < 0)
                                                    {
                                                        cb_GewählteAusgangsFunktion.Text =
                                                            Resources.Labels_AlarmÜberwachungAuswählen;
                                                    }

                                                    cb_GewählteAusgangsFunktion.SelectedIndexChanged +=
                                                        new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
                                                };
                // When called from a worker thread, the update is queued asynchronously and may
                // run after this method returns.
                if (InvokeRequired)
                {
                    BeginInvoke(Aktualisiere);
                }
                else
                {
                    Aktualisiere();
                }
            }
        }
        #endregion

        #region öffentlich

        public CultureInfo Sprache
        {
            // Reads the UI culture of the calling thread, which for this control is expected to be
            // the UI thread.
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                try
                {
                    // Both UI culture and formatting culture of the current thread are changed,
                    // not just those of this control.
                    Thread.CurrentThread.CurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = value;

                    // Only the active plugin instance is told about the new culture; the listed
                    // types are relabelled through the rebuild.
                    if (priv_Selected_Plugin != null)
                    {
                        priv_Selected_Plugin.Sprache(value);
                    }

                    cb_GewählteAusgangsFunktion.SelectedIndexChanged -=
                        new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
                    UpdatePluginComboBox();
                    cb_GewählteAusgangsFunktion.SelectedIndexChanged +=
                        new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
                }
                catch (Exception Fehler)
                {
                    // Any failure during the switch is reported instead of being thrown to the
                    // caller.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(),
                                                  MethodInfo.GetCurrentMethod(), Fehler);
                }
            }
        }
        public uc_SchaltAusgangsPanel(SchaltAusgang in_SchaltAusgang)
        {
            InitializeComponent();
            priv_SchaltAusgang = in_SchaltAusgang;
            // The channel's string form becomes the initial caption, which FensterBezeichnung
            // exposes.
            Text = priv_SchaltAusgang.ToString();
            // The folder is looked up below the executable's directory; if it does not exist,
            // GetFiles throws and construction fails.
            String[] PluginsPfadeArray = Directory.GetFiles(Application.StartupPath + "\\Plugins");

            foreach (String PluginPfad in PluginsPfadeArray)
            {
                // Only files ending in .dll are loaded, and one named library file in that folder
                // is left out.
                if ((PluginPfad.EndsWith(".dll")) && (Path.GetFileName(PluginPfad) != "C1.Win.C1Chart.2.dll"))
                {
                    Assembly PluginAssembly = Assembly.LoadFile(PluginPfad);
                    foreach (Type PluginTyp in PluginAssembly.GetTypes())
                    {
                        if (PluginTyp.IsClass)
                        {
                            // The lookup goes by interface name, so the Equals check that follows
                            // is needed to reject a different interface that merely shares the
                            // name.
                            Type IsPluginType = PluginTyp.GetInterface(typeof(iSchaltFunktion).Name);

                            if ((IsPluginType != null) && (IsPluginType.Equals(typeof(iSchaltFunktion))))
                            {
                                try
                                {
                                    priv_SchaltFunktionsPluginsTypen.Add(PluginTyp);
                                }
                                catch (Exception fehler)
                                {
                                    throw fehler;
                                }
                            }
                        }
                    }
                }
            }

            // Runs synchronously here when no marshalling is required, so the Items are filled
            // before the preselection loop below.
            UpdatePluginComboBox();
            cb_GewählteAusgangsFunktion.SelectedIndexChanged -=
                new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);

            if (in_SchaltAusgang.ZugewieseneSchaltFunktion != null)
            {
                // An assigned function that does not implement iSchaltFunktion is ignored and the
                // combo box keeps its placeholder.
                iSchaltFunktion SchaltFunktion = in_SchaltAusgang.ZugewieseneSchaltFunktion as iSchaltFunktion;
                if (SchaltFunktion != null)
                {
                    priv_Selected_Plugin = SchaltFunktion;
                    // The assigned instance is matched to its list entry by comparing its type
                    // GUID with each entry's Key.
                    foreach (object EintragAlsKeyValuePairInComboBox in cb_GewählteAusgangsFunktion.Items)
                    {
                        if (EintragAlsKeyValuePairInComboBox != null)
                        {
                            DictionaryEntry KeyValueEintragInComboBox =
                                (DictionaryEntry) EintragAlsKeyValuePairInComboBox;
                            Guid PluginGUID = (Guid) KeyValueEintragInComboBox.Key;
                            if (priv_Selected_Plugin.GetType().GUID == PluginGUID)
                            {
                                cb_GewählteAusgangsFunktion.SelectedItem = KeyValueEintragInComboBox;
                                break;
                            }
                        }
                    }

                    priv_Selected_Plugin = SchaltFunktion;
                    // Uses the existing instance and its stored KonfigurationsString, so saved
                    // settings appear without creating a new plugin.
                    tlp_SchaltAusgang.Controls.Add(
                        priv_Selected_Plugin.SchaltKanalKonfiguration(priv_Selected_Plugin.KonfigurationsString), 0, 1);
                    // The control just added is the last one in the collection, which is how it is
                    // found for docking.
                    tlp_SchaltAusgang.Controls[tlp_SchaltAusgang.Controls.Count - 1].Dock = DockStyle.Fill;
                }
            }

            cb_GewählteAusgangsFunktion.SelectedIndexChanged +=
                new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
        }

        private void cb_GewählteAusgangsFunktion_SelectedIndexChanged(object sender, EventArgs e)
        {
            cb_GewählteAusgangsFunktion.SelectedIndexChanged -=
                new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);

            try
            {
                #region Ausgewählten Plugin in der Oberfläche anzeigen

                try
                {
                    // The previous plugin control is the first child that is not exactly a
                    // ComboBox, Button or TableLayoutPanel. Only that one is removed, and the loop
                    // stops at once because the collection is being changed.
                    foreach (Control ControlToEdit in tlp_SchaltAusgang.Controls)
                    {
                        if ((ControlToEdit.GetType() != typeof (ComboBox))
                            && (ControlToEdit.GetType() != typeof (Button))
                            && (ControlToEdit.GetType() != typeof (TableLayoutPanel)))
                        {
                            tlp_SchaltAusgang.Controls.Remove(ControlToEdit);
                            break;
                        }
                    }

                    // With no selection this unboxing throws, and the outer catch reports it.
                    DictionaryEntry GewählterEintrag = (DictionaryEntry) cb_GewählteAusgangsFunktion.SelectedItem;
                    Guid PluginTypGuid = (Guid) GewählterEintrag.Key;
                    foreach (Type PluginTyp in priv_SchaltFunktionsPluginsTypen)
                    {
                        if (PluginTyp.GUID == PluginTypGuid)
                        {
                            try
                            {
                                // A new instance needs a parameterless constructor; switching away
                                // and back therefore discards the earlier instance's settings.
                                priv_Selected_Plugin =
                                    Activator.CreateInstance(PluginTyp) as iSchaltFunktion;
                                // Row 1 is the percentage row between the two fixed 26-pixel rows,
                                // so the control takes all remaining height.
                                tlp_SchaltAusgang.Controls.Add(
                                    priv_Selected_Plugin.SchaltKanalKonfiguration(priv_Selected_Plugin.KonfigurationsString), 0, 1);
                                tlp_SchaltAusgang.Controls[tlp_SchaltAusgang.Controls.Count - 1].Dock = DockStyle.Fill;
                                break;
                            }
                            catch (Exception fehler)
                            {
                                throw fehler;
                            }
                        }
                    }
                }
                catch (Exception Fehler)
                {
                    // Reported with the extra false argument, unlike the report in the Sprache
                    // setter.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(),
                                                  MethodInfo.GetCurrentMethod(), Fehler, false);
                }

                #endregion
            }
            finally
            {
                // In finally so the handler is reattached even when the swap fails.
                cb_GewählteAusgangsFunktion.SelectedIndexChanged +=
                    new EventHandler(cb_GewählteAusgangsFunktion_SelectedIndexChanged);
            }
        }
        #endregion

        public String FensterBezeichnung
        {
            // Shares the control's Text, which starts as the channel's string form.
            get { return Text; }
            set { Text = value; }
        }

        public SchaltAusgang SchaltAusgang
        {
            get { return priv_SchaltAusgang; }
        }

        public List<Type> SchaltFunktionsPluginsTypen
        {
            // Returns the list itself, so changes made by a caller show up in the next rebuild.
            get { return priv_SchaltFunktionsPluginsTypen; }
        }

        public iSchaltFunktion Selected_Plugin
        {
            get { return priv_Selected_Plugin; }
        }
    }
}
