/*
 * Provides a user control for editing one switching-channel setup: a monitoring mode (min, max or
 * both), an on/off state for normal operation, an on/off state for the error case, and a list of
 * channels shown in a grid. The constructor parses the three values from a configuration string
 * and fills the grid from a channel list. Channels can then be added by dropping Kanal objects on
 * the group box or grid, and removed by deleting rows. The combo-box handlers are attached once,
 * when the control first shows or loads; that step also pushes the stored values into the combos
 * and localizes the texts. Combo selections and list additions or deletions are reported through
 * four events whose listeners run on thread-pool threads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

namespace MinMaxStatusÜberwachung
{
    public partial class uc_SchaltKanalKonfiguration : UserControl
    {
        #region Member und Eventmember

        /// <summary>
        /// Set once by EventsRegistrieren. Until then the property setters only store values and
        /// the SelectedIndexChanged handlers are not attached, so constructor and early assignments
        /// raise no change events.
        /// </summary>
        private bool priv_b_Initialized = false;

        /// <summary>
        /// Channels currently configured; each channel added through KanalHinzufügen also gets
        /// exactly one grid row.
        /// </summary>
        private List<KanalBeschreibung.KanalBeschreibung.Kanal> priv_KanalListe;

        /// <summary>
        /// Backing values of the three public properties. They are written by the combo handlers on
        /// selection and by the setters from outside, so they can be ahead of the combos until the
        /// queued synchronisation has run.
        /// </summary>
        private bool priv_b_SchaltZustandImFehlerfall;
        private bool priv_b_SchaltZustandImNormalfall;
        /// <summary>
        /// Monitoring code: 2 means the first combo item (min alarm), 1 the second (max alarm), 3
        /// the third (min and max); the setter maps any other value to the third item.
        /// </summary>
        private System.Int64 priv_i64_ÜberwachungsStatus;

        /// <summary>
        /// Raised after an addition or a row deletion, with the list object itself as sender and
        /// null EventArgs; KanalInTabelleÄndern changes entries without raising it.
        /// </summary>
        public event EventHandler evh_KanalListeHatSichGeändert;
        /// <summary>
        /// Raised from the matching combo handler, like the two events below, with the new boxed
        /// bool or Int64 value as sender, via EinzelnAsynchronMelden on thread-pool threads.
        /// </summary>
        public event EventHandler evh_SchaltZustandImFehlerfallHatSichGeändert;
        public event EventHandler evh_SchaltZustandImNormalfallHatSichGeändert;
        public event EventHandler evh_ÜberwachungsStatusHatSichGeändert;

        #endregion

        #region Initialisierung

        /// <summary>
        /// Runs its body once per instance and returns true only that first time, false afterwards.
        /// It attaches the group-box drag handlers and the three SelectedIndexChanged handlers; the
        /// grid's drag handlers come from InitializeComponent.
        /// </summary>
        private bool EventsRegistrieren()
        {
            if (priv_b_Initialized == false)
            {
                this.groupBox1.DragOver += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragOver);
                this.groupBox1.DragLeave += new System.EventHandler(this.groupBox1_DragLeave);
                this.groupBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragEnter);
                this.groupBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragDrop);
                this.groupBox1.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.groupBox1_GiveFeedback);

                this.cb_ImFehlerFall.SelectedIndexChanged += new System.EventHandler(this.cb_ImFehlerFall_SelectedIndexChanged);
                this.cb_Schaltzustand.SelectedIndexChanged += new System.EventHandler(this.cb_Schaltzustand_SelectedIndexChanged);
                this.cb_Überwachung.SelectedIndexChanged += new System.EventHandler(this.cb_Überwachung_SelectedIndexChanged);

                // Must be set before the three assignments below; with it still false the setters
                // would only store the field and never sync the combos. Reassigning each property
                // its own field queues a BeginInvoke that selects the matching item.
                priv_b_Initialized = true;

                this.SchaltZustandImFehlerfall = priv_b_SchaltZustandImFehlerfall;
                this.SchaltZustandImNormalfall = priv_b_SchaltZustandImNormalfall;
                this.ÜberwachungsStatus = priv_i64_ÜberwachungsStatus;

                // On the UI thread UpdateUI runs at once while the setters' delegates are only
                // queued, so the localized item lists are rebuilt first and the queued selections
                // then pick from the new items. cb_Überwachung has no selection from the
                // constructor, so its queued selection fires the freshly attached handler and
                // raises evh_ÜberwachungsStatusHatSichGeändert for any subscribers.
                this.UpdateUI();
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Lokalisierung
        /// <summary>
        /// The assigned culture is not stored; setting it only reloads the texts from the
        /// resources, and the getter returns the culture held by Lokalisierung.Lokalisierung.
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            set
            {
                UpdateUI();
            }

            get
            {
                return Lokalisierung.Lokalisierung.Sprache;
            }
        }

        /// <summary>
        /// Aktualisiert die Sprache.
        /// </summary>
        private void UpdateUI()
        {
            // Does nothing while the control is hidden; EventsRegistrieren calls it when the
            // control first becomes visible.
            try
            {
                if (Visible == true)
                {
                    MethodInvoker UpdateMethodInvoker = delegate
                    {
                        this.ls_BeschreibungsName.HeaderText = Lokalisierung.Properties.Resources.Labels_KanalBeschreibungsName;
                        this.ls_SchaltzustandImFehlerFall.Text = Lokalisierung.Properties.Resources.Labels_SchaltZustand + " " + Lokalisierung.Properties.Resources.Labels_ImFehlerFall;
                        this.ls_KanalListe.Text = Lokalisierung.Properties.Resources.Labels_KanalListe;
                        this.ls_MaxAlarm.HeaderCell.Value = Lokalisierung.Properties.Resources.Labels_MaxAlarm;
                        this.ls_MinAlarm.HeaderCell.Value = Lokalisierung.Properties.Resources.Labels_MinAlarm;
                        this.ls_Schaltzustand_bei.Text = Lokalisierung.Properties.Resources.Labels_SchaltZustand;
                        this.ls_SerienNummer.HeaderCell.Value = Lokalisierung.Properties.Resources.Labels_SerienNummer;
                        this.ls_Überwachung.Text = Lokalisierung.Properties.Resources.Labels_ArtDerÜberwachung;

                        // Clearing Items resets the selection and would fire SelectedIndexChanged,
                        // whose handlers would index Items[0] of an empty list and notify
                        // subscribers of a change the user never made, so the handlers are
                        // detached for the rebuild and reattached below.
                        this.cb_ImFehlerFall.SelectedIndexChanged -= new System.EventHandler(this.cb_ImFehlerFall_SelectedIndexChanged);
                        this.cb_Schaltzustand.SelectedIndexChanged -= new System.EventHandler(this.cb_Schaltzustand_SelectedIndexChanged);
                        this.cb_Überwachung.SelectedIndexChanged -= new System.EventHandler(this.cb_Überwachung_SelectedIndexChanged);

                        // The selection is carried over by position, so the rebuilt items must
                        // keep the order on/off and min/max/both that the handlers and property
                        // setters rely on.
                        int i32_SelectedIndex = this.cb_ImFehlerFall.SelectedIndex;
                        this.cb_ImFehlerFall.Items.Clear();
                        this.cb_ImFehlerFall.Items.Add(Lokalisierung.Properties.Resources.Labels_An);
                        this.cb_ImFehlerFall.Items.Add(Lokalisierung.Properties.Resources.Labels_Aus);
                        if (i32_SelectedIndex >= 0)
                        {
                            this.cb_ImFehlerFall.SelectedIndex = i32_SelectedIndex;
                        }

                        i32_SelectedIndex = this.cb_Schaltzustand.SelectedIndex;
                        this.cb_Schaltzustand.Items.Clear();
                        this.cb_Schaltzustand.Items.Add(Lokalisierung.Properties.Resources.Labels_An);
                        this.cb_Schaltzustand.Items.Add(Lokalisierung.Properties.Resources.Labels_Aus);
                        if (i32_SelectedIndex >= 0)
                        {
                            this.cb_Schaltzustand.SelectedIndex = i32_SelectedIndex;
                        }

                        i32_SelectedIndex = this.cb_Überwachung.SelectedIndex;
                        this.cb_Überwachung.Items.Clear();
                        this.cb_Überwachung.Items.Add(Lokalisierung.Properties.Resources.Labels_MinAlarm);
                        this.cb_Überwachung.Items.Add(Lokalisierung.Properties.Resources.Labels_MaxAlarm);
                        this.cb_Überwachung.Items.Add(Lokalisierung.Properties.Resources.Labels_MinMaxAlarm);
                        if (i32_SelectedIndex >= 0)
                        {
                            this.cb_Überwachung.SelectedIndex = i32_SelectedIndex;
                        }

                        this.cb_ImFehlerFall.SelectedIndexChanged += new System.EventHandler(this.cb_ImFehlerFall_SelectedIndexChanged);
                        this.cb_Schaltzustand.SelectedIndexChanged += new System.EventHandler(this.cb_Schaltzustand_SelectedIndexChanged);
                        this.cb_Überwachung.SelectedIndexChanged += new System.EventHandler(this.cb_Überwachung_SelectedIndexChanged);
                    };

                    // With BeginInvoke the delegate runs later on the UI thread, so exceptions
                    // thrown inside it are not caught by the surrounding try; BeginInvoke itself
                    // throws when the control has no window handle yet.
                    if (InvokeRequired == true)
                    {
                        BeginInvoke(UpdateMethodInvoker);
                    }
                    else
                    {
                        UpdateMethodInvoker();
                    }
                }
            }
            catch (Exception)
            {
                // Es konnte kein Text zugewießen werden. Vermutlich ist das Objekt noch nicht erzeugt.
            }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// After every occurrence of the three EinzelStrings markers is removed, the text must hold
        /// three values separated by Environment.NewLine: monitoring code, normal-case bool,
        /// error-case bool. Example: "3", NewLine, "True", NewLine, "False" gives status 3, normal
        /// on, error off. A missing separator makes IndexOf return -1 and Remove throws; Convert
        /// throws on text that is not a number or a boolean.
        /// </summary>
        public uc_SchaltKanalKonfiguration(List<KanalBeschreibung.KanalBeschreibung.Kanal> in_KanalListe, string in_str_KonfigurationsString)
        {
            InitializeComponent();
            // Placed into an already visible window (the host's function selection), the combo box
            // reports no VisibleChanged; Load comes in that case as well.
            this.Load += new System.EventHandler(this.cb_Überwachung_VisibleChanged);
            
            // Schauen wir uns mal den String an.
            string str_SchaltKonfiguration = in_str_KonfigurationsString.Replace(Konfiguration.EinzelStrings[0], "");
            str_SchaltKonfiguration = str_SchaltKonfiguration.Replace(Konfiguration.EinzelStrings[1], "");
            str_SchaltKonfiguration = str_SchaltKonfiguration.Replace(Konfiguration.EinzelStrings[2], "");
            // The first line is parsed as Int32 and only then widened, so a code outside the Int32
            // range throws OverflowException although the field is Int64.
            System.Int64 i64_Überwachung = Convert.ToInt32(str_SchaltKonfiguration.Remove(str_SchaltKonfiguration.IndexOf(Environment.NewLine)));
            // Drops the first line and its separator so the next IndexOf finds the end of the
            // second line; whatever remains after the second separator is taken as the error-case
            // value as a whole.
            str_SchaltKonfiguration = str_SchaltKonfiguration.Remove(0, str_SchaltKonfiguration.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
            bool b_SchaltZustandImNormalfall = Convert.ToBoolean(str_SchaltKonfiguration.Remove(str_SchaltKonfiguration.IndexOf(Environment.NewLine)));
            str_SchaltKonfiguration = str_SchaltKonfiguration.Remove(0, str_SchaltKonfiguration.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
            bool b_SchaltZustandImFehlerfall = Convert.ToBoolean(str_SchaltKonfiguration);

            // priv_b_Initialized is still false here, so this only stores the value;
            // cb_Überwachung keeps no selection until EventsRegistrieren runs.
            this.ÜberwachungsStatus = i64_Überwachung;
            this.priv_b_SchaltZustandImNormalfall = b_SchaltZustandImNormalfall;
            this.priv_b_SchaltZustandImFehlerfall = b_SchaltZustandImFehlerfall;
            // Index 0 is the 'on' item and 1 the 'off' item; the selection handlers are not
            // attached yet, so setting the index raises nothing.
            if (b_SchaltZustandImNormalfall == true)
            {
                this.cb_Schaltzustand.SelectedIndex = 0;
            }
            else
            {
                this.cb_Schaltzustand.SelectedIndex = 1;
            }

            if (b_SchaltZustandImFehlerfall == true)
            {
                this.cb_ImFehlerFall.SelectedIndex = 0;
            }
            else
            {
                this.cb_ImFehlerFall.SelectedIndex = 1;
            }

            // Fangen wir die mal an die Kanalliste mit Objekten zu belegen.
            priv_KanalListe = new List<KanalBeschreibung.KanalBeschreibung.Kanal>();
            // A null list yields an empty table. Channels passed here are not checked for
            // duplicates, unlike dropped ones, and the list-changed event has no subscribers yet
            // during construction.
            if (in_KanalListe != null)
            {
                foreach (KanalBeschreibung.KanalBeschreibung.Kanal k in in_KanalListe)
                {
                    this.KanalHinzufügen(k);
                }
            }

            // The grid is already a drop target from InitializeComponent; the group box gets its
            // drag handlers only in EventsRegistrieren.
            this.groupBox1.AllowDrop = true;
        }

        #endregion

        #region
        /// <summary>
        /// The comparisons are by reference against the item objects; with no selection
        /// SelectedItem is null and the else branch yields 3. Together with the ÜberwachungsStatus
        /// setter this normalizes codes: a status of 7 selects the third item, and this handler
        /// then stores 3.
        /// </summary>
        private void cb_Überwachung_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wenn das Item in der benutzten Konifiguration eins auf true gesetzt wird und eins auf false.
            if (this.cb_Überwachung.SelectedItem == this.cb_Überwachung.Items[0])
            {
                priv_i64_ÜberwachungsStatus = 2;
            }
            else if (this.cb_Überwachung.SelectedItem == this.cb_Überwachung.Items[1])
            {
                priv_i64_ÜberwachungsStatus = 1;
            }
            else
            {
                priv_i64_ÜberwachungsStatus = 3;
            }

            if (evh_ÜberwachungsStatusHatSichGeändert != null)
            {
                // Delegate.BeginInvoke runs the listeners on a thread pool thread, so they must
                // marshal to the UI thread themselves. It also accepts only a single target, so
                // each subscriber is started on its own. The sender is the boxed new status, not
                // this control.
                EinzelnAsynchronMelden(evh_ÜberwachungsStatusHatSichGeändert, this.priv_i64_ÜberwachungsStatus, e);
            }
        }

        /// <summary>
        /// Delegate.BeginInvoke accepts only a single target, so each subscriber of in_evh is
        /// started on its own thread-pool call.
        /// </summary>
        private static void EinzelnAsynchronMelden(EventHandler in_evh, object in_Sender, EventArgs e)
        {
            // Each BeginInvoke returns immediately without a callback, so this method neither
            // waits for the listeners nor fixes the order in which they run.
            foreach (EventHandler evh in in_evh.GetInvocationList())
            {
                evh.BeginInvoke(in_Sender, e, null, null);
            }
        }

        /// <summary>
        /// Only Items[0] counts as on; the off item and no selection both give false, and
        /// cb_ImFehlerFall below follows the same rule.
        /// </summary>
        private void cb_Schaltzustand_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Wenn das Item in der benutzten Konifiguration eins auf true gesetzt wird und eins auf false.
            if (this.cb_Schaltzustand.SelectedItem == this.cb_Schaltzustand.Items[0])
            {
                priv_b_SchaltZustandImNormalfall = true;
            }
            else
            {
                priv_b_SchaltZustandImNormalfall = false;
            }

            // The sender is the boxed new bool, not this control.
            if (evh_SchaltZustandImNormalfallHatSichGeändert != null)
            {
                EinzelnAsynchronMelden(evh_SchaltZustandImNormalfallHatSichGeändert, this.priv_b_SchaltZustandImNormalfall, e);
            }
        }

        private void cb_ImFehlerFall_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Wenn das Item in der benutzten Konifiguration eins auf true gesetzt wird und eins auf false.
            if (this.cb_ImFehlerFall.SelectedItem == this.cb_ImFehlerFall.Items[0])
            {
                priv_b_SchaltZustandImFehlerfall = true;
            }
            else
            {
                priv_b_SchaltZustandImFehlerfall = false;
            }

            if (evh_SchaltZustandImFehlerfallHatSichGeändert != null)
            {
                EinzelnAsynchronMelden(evh_SchaltZustandImFehlerfallHatSichGeändert, this.priv_b_SchaltZustandImFehlerfall, e);
            }
        }
        #endregion


        #region Veärndern von Kanaleinstellungen

        /// <summary>
        /// Matches by SerienNummer and KanalNummer and ignores null input. The stored list entry is
        /// updated in place through KanalEinstellungenÄndern and KanalDatenÄndern. Each matching
        /// row is redrawn from in_Kanal and gets in_Kanal as its Tag, so afterwards row and list
        /// hold different objects. No change event is raised.
        /// </summary>
        public void KanalInTabelleÄndern(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            if (in_Kanal != null)
            {
                MethodInvoker working = delegate
                {
                    // Runs on the UI thread, directly or through BeginInvoke, so the list and the
                    // grid are read and written there.
                    for (short t = 0; t < priv_KanalListe.Count; t++)
                    {
                        if (priv_KanalListe[t].SerienNummer == in_Kanal.SerienNummer && priv_KanalListe[t].KanalNummer == in_Kanal.KanalNummer)
                        {
                            priv_KanalListe[t].KanalEinstellungenÄndern(in_Kanal);
                            priv_KanalListe[t].KanalDatenÄndern(in_Kanal);

                            for (int z = 0; z < this.dataGridView1.Rows.Count; z++)
                            {
                                // Only rows whose Tag is exactly of type Kanal are considered; a
                                // Tag of a derived type fails this GetType comparison.
                                if (this.dataGridView1.Rows[z].Tag != null && this.dataGridView1.Rows[z].Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                                {
                                    KanalBeschreibung.KanalBeschreibung.Kanal Kanal = this.dataGridView1.Rows[z].Tag as KanalBeschreibung.KanalBeschreibung.Kanal;

                                    if (Kanal.SerienNummer == in_Kanal.SerienNummer && Kanal.KanalNummer == in_Kanal.KanalNummer)
                                    {
                                        TabellenZeileÄndern(z, in_Kanal);
                                    }
                                }
                            }
                        }
                    }
                };

                if (InvokeRequired == true)
                {
                    BeginInvoke(working);
                }
                else
                {
                    working();
                }
            }
        }

        
        /// <summary>
        /// Writes the four cells of one row, whose index must still exist when the delegate runs.
        /// Cell 0 shows Identifikation when SerienNummer is set, otherwise empty text.
        /// </summary>
        private void TabellenZeileÄndern(int _i32_TabellenZeile, KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            MethodInvoker working = delegate
            {
                // Zu guter Letzt noch die Tabelle füllen.
                this.dataGridView1.Rows[_i32_TabellenZeile].Tag = in_Kanal;
                if (in_Kanal.SerienNummer != null)
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[0].Value = in_Kanal.Identifikation;
                }
                else
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[0].Value = "";
                }
                if (in_Kanal.BeschreibungName != null)
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[1].Value = in_Kanal.BeschreibungName.ToString();
                }
                else
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[1].Value = "";
                }

                // Without a display unit the alarm cells show "[?]"; otherwise the unit value is
                // cast to Einheiten._enum and its text is put in brackets.
                string str_Einheit = "[?]";
                if (in_Kanal.AnzeigeEinheit != null)
                {
                    Lokalisierung.Lokalisierung.Einheiten._enum Einheit = (Lokalisierung.Lokalisierung.Einheiten._enum)in_Kanal.AnzeigeEinheit.Value;
                    str_Einheit = "[" + Lokalisierung.Lokalisierung.Einheiten.GetString(Einheit) + "]";
                }

                // Example: AlarmMinWert 12.5 with ZahlenFormat "0.00" and no unit gives "12.50
                // [?]". A missing limit leaves only the bracketed unit in the cell.
                if (in_Kanal.AlarmMinWert != null)
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[2].Value = in_Kanal.AlarmMinWert.Value.ToString(in_Kanal.ZahlenFormat) + " " + str_Einheit;
                }
                else
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[2].Value = str_Einheit;
                }

                if (in_Kanal.AlarmMaxWert != null)
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[3].Value = in_Kanal.AlarmMaxWert.Value.ToString(in_Kanal.ZahlenFormat) + " " + str_Einheit;
                }
                else
                {
                    this.dataGridView1.Rows[_i32_TabellenZeile].Cells[3].Value = str_Einheit;
                }
            };

            // Called from the delegate in KanalInTabelleÄndern this is already the UI thread, so
            // the cells are written at once.
            if (InvokeRequired == true)
            {
                BeginInvoke(working);
            }
            else
            {
                working();
            }
        }

        #endregion

        #region Zweig für Kanalliste

        /// <summary>
        /// No duplicate check here; callers decide. The channel enters priv_KanalListe before its
        /// row is created, so if the grid throws, the exception is reported through
        /// FehlerBerichtErstattung and swallowed, and the channel stays in the list without a row.
        /// </summary>
        private void KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            try
            {
                // Zu guter Letzt noch die Tabelle füllen.

                priv_KanalListe.Add(in_Kanal);

                int i32_TabellenZeile = this.dataGridView1.Rows.Add(new DataGridViewRow());
                TabellenZeileÄndern(i32_TabellenZeile, in_Kanal);

                //Informiere alle das sich die Schaltkanalliste geändert hat.
                if (evh_KanalListeHatSichGeändert != null)
                {
                    // Listeners receive priv_KanalListe itself, not a copy, and read it on
                    // thread-pool threads.
                    EinzelnAsynchronMelden(evh_KanalListeHatSichGeändert, priv_KanalListe, null);
                }
            }
            catch (Exception excp)
            {
                // Fehlerbericht erstellen
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), excp);
            }
        }

        /// <summary>
        /// The row is matched by the text in cell 0, i.e. Identifikation, not by SerienNummer and
        /// KanalNummer. Only the first channel with that text is removed. The deletion is never
        /// cancelled, so the row disappears even when no channel matched.
        /// </summary>
        private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            string str_verwendeterKanalIdentifikation = e.Row.Cells[0].Value.ToString();
            foreach (KanalBeschreibung.KanalBeschreibung.Kanal Kanal in priv_KanalListe)
            {
                if (Kanal.Identifikation == str_verwendeterKanalIdentifikation)
                {
                    priv_KanalListe.Remove(Kanal);
                    //Informiere alle das sich die Schaltkanalliste geändert hat.
                    if (evh_KanalListeHatSichGeändert != null)
                    {
                        EinzelnAsynchronMelden(evh_KanalListeHatSichGeändert, priv_KanalListe, null);
                    }
                    // Leaving the loop right after Remove is required: continuing a foreach over a
                    // List that was just modified throws InvalidOperationException.
                    break;
                }
            }
        }


        #endregion

        #region Drag und Drop

        private void groupBox1_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// Only data offered as Kanal is accepted; other formats are dropped with no effect. A
        /// channel whose SerienNummer and KanalNummer already occur in the list is ignored, so
        /// dropping the same channel twice adds one row.
        /// </summary>
        private void groupBox1_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            if (e.Data.GetDataPresent(typeof(KanalBeschreibung.KanalBeschreibung.Kanal)))
            {
                KanalBeschreibung.KanalBeschreibung.Kanal neuerKanal = e.Data.GetData(typeof(KanalBeschreibung.KanalBeschreibung.Kanal)) as KanalBeschreibung.KanalBeschreibung.Kanal;
                if (neuerKanal != null)
                {
                    // Jeden Kanal nur einmal in die Liste aufnehmen.
                    bool b_KanalVorhanden = false;
                    foreach (KanalBeschreibung.KanalBeschreibung.Kanal Kanal in priv_KanalListe)
                    {
                        if (Kanal.SerienNummer == neuerKanal.SerienNummer && Kanal.KanalNummer == neuerKanal.KanalNummer)
                        {
                            b_KanalVorhanden = true;
                            break;
                        }
                    }

                    if (b_KanalVorhanden == false)
                    {
                        KanalHinzufügen(neuerKanal);
                    }
                }
            }
        }

        /// <summary>
        /// Any dragged data is shown as a valid move here and in DragOver; the type is checked only
        /// on drop. These handlers are attached both to the grid and to the group box.
        /// </summary>
        private void groupBox1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void groupBox1_DragLeave(object sender, EventArgs e)
        {
        }

        private void groupBox1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        #endregion

        /// <summary>
        /// Schaltzustand im Fehlerfall je nach Auswahl in der ComboBox cb_ImFehlerFall als bool.
        /// </summary>
        public bool SchaltZustandImFehlerfall
        {
            // Stores the value first. Before EventsRegistrieren it does nothing else; afterwards
            // it always defers the combo update with BeginInvoke, even on the UI thread. The
            // delegate reads the field when it runs, so after two quick assignments both queued
            // updates apply the last value.
            set
            {
                this.priv_b_SchaltZustandImFehlerfall = value;
                if (this.priv_b_Initialized == true)
                {
                    MethodInvoker kk = delegate
                    {
                        if (this.priv_b_SchaltZustandImFehlerfall == true)
                        {
                            // Selecting only when different avoids a redundant
                            // SelectedIndexChanged; a real change fires
                            // cb_ImFehlerFall_SelectedIndexChanged, which rewrites the field and
                            // raises evh_SchaltZustandImFehlerfallHatSichGeändert.
                            if (this.cb_ImFehlerFall.SelectedItem != this.cb_ImFehlerFall.Items[0])
                            {
                                this.cb_ImFehlerFall.SelectedItem = this.cb_ImFehlerFall.Items[0];
                            }
                        }
                        else
                        {
                            if (this.cb_ImFehlerFall.SelectedItem != this.cb_ImFehlerFall.Items[1])
                            {
                                this.cb_ImFehlerFall.SelectedItem = this.cb_ImFehlerFall.Items[1];
                            }
                        }
                    };

                    BeginInvoke(kk);
                }
            }
            get
            {
                return this.priv_b_SchaltZustandImFehlerfall;
            }
        }

        /// <summary>
        /// Schaltzustand im normalfall je nach Auswahl in der ComboBox cb_Schaltzustand als bool.
        /// </summary>
        public bool SchaltZustandImNormalfall
        {
            // Same deferred pattern as SchaltZustandImFehlerfall, driving cb_Schaltzustand and, on
            // a real change, evh_SchaltZustandImNormalfallHatSichGeändert.
            set
            {
                this.priv_b_SchaltZustandImNormalfall = value;
                if (this.priv_b_Initialized == true)
                {
                    MethodInvoker kk = delegate
                    {
                        if (this.priv_b_SchaltZustandImNormalfall == true)
                        {
                            if (this.cb_Schaltzustand.SelectedItem != this.cb_Schaltzustand.Items[0])
                            {
                                this.cb_Schaltzustand.SelectedItem = this.cb_Schaltzustand.Items[0];
                            }
                        }
                        else
                        {
                            if (this.cb_Schaltzustand.SelectedItem != this.cb_Schaltzustand.Items[1])
                            {
                                this.cb_Schaltzustand.SelectedItem = this.cb_Schaltzustand.Items[1];
                            }
                        }
                    };
                    BeginInvoke(kk);
                }
            }
            get
            {
                return this.priv_b_SchaltZustandImNormalfall;
            }
        }

        /// <summary>
        /// Status der benutzten Schaltkonfiguration in der ComboBox cb_Überwachung.
        /// </summary>
        public Int64 ÜberwachungsStatus
        {
            // Same deferred pattern; a value set before initialization is pushed to cb_Überwachung
            // by EventsRegistrieren.
            set
            {
                this.priv_i64_ÜberwachungsStatus = value;
                if (this.priv_b_Initialized == true)
                {
                    MethodInvoker kk = delegate
                    {
                        switch (this.priv_i64_ÜberwachungsStatus)
                        {
                            case 2:
                                {
                                    if (this.cb_Überwachung.SelectedItem != this.cb_Überwachung.Items[0])
                                    {
                                        this.cb_Überwachung.SelectedItem = this.cb_Überwachung.Items[0];
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    if (this.cb_Überwachung.SelectedItem != this.cb_Überwachung.Items[1])
                                    {
                                        this.cb_Überwachung.SelectedItem = this.cb_Überwachung.Items[1];
                                    }
                                    break;
                                }
                            // Every code other than 2 and 1 selects the third item, and the
                            // selection handler then stores 3, so a status of 0 becomes 3 once the
                            // combo actually changes.
                            default:
                                {
                                    if (this.cb_Überwachung.SelectedItem != this.cb_Überwachung.Items[2])
                                    {
                                        this.cb_Überwachung.SelectedItem = this.cb_Überwachung.Items[2];
                                    }
                                    break;
                                }
                        }
                    };
                    BeginInvoke(kk);
                }
            }
            get
            {
                return priv_i64_ÜberwachungsStatus;
            }
        }

        /// <summary>
        /// Returns the internal list itself; changes a caller makes to it reach neither the grid
        /// nor the list-changed event.
        /// </summary>
        public List<KanalBeschreibung.KanalBeschreibung.Kanal> KanalListe
        {
            get
            {
                return priv_KanalListe;
            }
        }

        /// <summary>
        /// Wired to the combo box's VisibleChanged and to this control's Load, but tests the
        /// visibility of the whole control; EventsRegistrieren ignores every call after the first.
        /// </summary>
        private void cb_Überwachung_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                EventsRegistrieren();
            }
        }

        private void dataGridView1_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {
        }
    }
}
