/*
 * Shows computers with their interfaces, virtual channels, modules and channels in a TreeView that
 * paints every row itself. Each node holds its domain object in Tag and is found by a key built
 * from MAC address, interface name, serial and channel number, or GUID. Add, change and remove
 * methods run as delegates on the UI thread, posted with BeginInvoke from other threads. OnPaint
 * draws each visible row through DrawCustomNode, which rewrites text, tooltips, icons and alarm
 * overlays from the Tags. Mouse, key and drag handlers raise events with the object and its
 * computer's MAC and IP.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WerteTypen;
using System.Net;
using System.Threading;
using FehlerBerichtErstattung;
using static KanalBeschreibung.KanalBeschreibung;
using Lokalisierung;

namespace uiModulBaumStruktur {
    public partial class uc_BaumStruktur : TreeView {
        /// <summary>
        /// The click events are raised from tv_BaumStruktur_MouseUp. The event is picked by the
        /// exact type of the clicked node's Tag and carries that object together with the MAC and
        /// IP of the nearest Computer node above it. Each is started with the delegate's
        /// BeginInvoke, so a handler runs on a pool thread and must marshal any UI work back
        /// itself.
        /// </summary>
        public event ComputerAngeklicktEventHandler evh_ComputerAngeklickt;
        public event SchnittstelleAngeklicktEventHandler evh_SchnittstelleAngeklickt;
        public event SchnittstelleFreigebenEventHandler evh_SchnittstelleFreigeben;
        /// <summary>
        /// Raised from OnKeyDown for a selected interface node. Its arguments carry the
        /// Schnittstelle from the Tag and the MAC and IP of the Computer found by walking up the
        /// parents.
        /// </summary>
        public event SchnittstelleLöschenEventHandler evh_SchnittstelleLöschen;
        public event KnotenAngeklicktEventHandler evh_KnotenAngeklickt;
        public event ModulAngeklicktEventHandler evh_ModulAngeklickt;
        /// <summary>
        /// Both double-click events are raised from uc_BaumStruktur_DoubleClick for the selected
        /// node, and only for exact Modul and Kanal Tags. The module double-click reuses
        /// ModulAngeklicktEventArgs, and the channel double-click reuses KanalAngeklicktEventArgs,
        /// so handlers get the same argument shape as for the right-click events.
        /// </summary>
        public event ModulDoppelKlickEventHandler evh_ModulDoppelGeklickt;
        public event SchaltModulAngeklicktEventHandler evh_SchaltModulAngeklickt;
        public event KanalAngeklicktEventHandler evh_KanalAngeklickt;
        public event KanalDoppelKlickEventHandler evh_KanalDoppelGeklickt;
        /// <summary>
        /// Raised for nodes whose Tag is exactly SchaltModul.SchaltAusgang. The add methods of this
        /// control only create nodes with Computer, Schnittstelle, Modul, SchaltModul, Kanal and
        /// VirtuellerKanal Tags.
        /// </summary>
        public event SchaltAusgangAngeklicktEventHandler evh_SchaltAusgangAngeklickt;
        public event VirtuellenKanalAngeklicktEventHandler evh_VirtuellenKanalAngeklickt;
        /// <summary>
        /// Raised with a synchronous Invoke from tv_BaumStruktur_ItemDrag just before a channel or
        /// virtual-channel drag starts. Handlers therefore run on the UI thread, and the drag only
        /// begins after they return.
        /// </summary>
        public event ObjektPerDragAndDropBewegtEventHandler evh_ObjektPerDragAndDropBewegtEventHandler;



        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread. The constructor creates and
        /// starts it with a 5000 ms interval. The Tick handler sets priv_b_SymbolBlinkenLassen to
        /// true and disarms itself, and the finally block of OnPaint arms it again after each
        /// paint.
        /// </summary>
        System.Windows.Forms.Timer priv_tmr_AlarmeBlinkenLassen = null; 

        // Durchscheineffekte
        System.Drawing.Imaging.ColorMatrix priv_ColorMatrix = null;
        /// <summary>
        /// Built in the constructor from priv_ColorMatrix. Matrix33 of a ColorMatrix scales the
        /// alpha channel, so a bitmap drawn with these attributes keeps 65 % of its opacity.
        /// ColorAdjustType.Bitmap limits the matrix to bitmap drawing and leaves pens and brushes
        /// unaffected.
        /// </summary>
        System.Drawing.Imaging.ImageAttributes priv_ImageAttributes = null;


        /// <summary>
        /// Row height and indent always stay equal; changing one through this property changes
        /// both.
        /// </summary>
        public int SymbolGrösse
        {
            get { return this.ItemHeight; }
            set
            {
                // ItemHeight drives most of the custom drawing. OnPaint steps through rows by the
                // first root's height, and DrawCustomNode scales icons to ItemHeight − 7, starts
                // text at ItemHeight + 1 and sizes the interface progress bars from it. Example: a
                // value of 32 gives 25-pixel icons, a 32-pixel indent and text starting 33 pixels
                // into the row.
                this.ItemHeight = value;
                this.Indent = value;
            }
        }
        /// <summary>
        /// The culture is read from Lokalisierung; setting it only refreshes the UI.
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set
            {
                try
                {
                    UpdateUI();
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }
        }

        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi_BNSKanalAktualisieren = new MethodInvoker(() => { });

                // InvokeRequired is true when the caller is not on the thread that owns the window
                // handle. BeginInvoke then posts the delegate to that thread's message queue and
                // returns at once without waiting. Every add, change and remove method below uses
                // this same pattern.
                if (this.InvokeRequired) this.BeginInvoke(mi_BNSKanalAktualisieren);
                else mi_BNSKanalAktualisieren();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Each read adds the tree's modules, channels and virtual channels again to the objects
        /// stored in the Tags themselves. Returns null after a logged exception.
        /// </summary>
        public List<Computer> ComputerListe
        {
            get
            {
                try
                {
                    // The nodes are read on the calling thread without marshalling. The result
                    // therefore reflects only those posted add and remove delegates that have
                    // already run on the UI thread.
                    List<Computer> Computerliste = new List<Computer>();

                    // Four levels are walked. Roots carry Computer Tags, their children carry
                    // Schnittstelle or VirtuellerKanal Tags, interface children carry Knoten,
                    // SchaltModul or Modul Tags, and channel nodes sit under each Modul. Each
                    // level is merged bottom-up into the object of its parent node.
                    foreach (TreeNode tn_Computer in this.Nodes)
                    {
                        // A root whose Tag is not exactly a Computer gives null here. The first
                        // SchnittstelleHinzufügen or VirtuellenKanalHinzufügen call on it then
                        // throws, and the getter returns null after logging. A root without any
                        // children is still added to the list as it is.
                        Computer c_Computer = tn_Computer.Tag as Computer;

                        foreach (TreeNode tnSchnittstelle in tn_Computer.Nodes)
                        {
                            // Tags are compared by exact type, so subclasses of these types are
                            // not recognised here or anywhere else in this control.
                            if (tnSchnittstelle.Tag.GetType() == typeof(Schnittstelle))
                            {
                                Schnittstelle s_Schnittstelle = tnSchnittstelle.Tag as Schnittstelle;

                                foreach (TreeNode tnKnoten in tnSchnittstelle.Nodes)
                                {
                                    if (tnKnoten.Tag.GetType() == typeof(Knoten))
                                    {
                                        // no code to do.
                                    }
                                    else if (tnKnoten.Tag.GetType() == typeof(SchaltModul))
                                    {
                                        SchaltModul sm_SchaltModul = tnKnoten.Tag as SchaltModul;
                                        s_Schnittstelle.ModulHinzufügen(sm_SchaltModul);
                                    }
                                    else if (tnKnoten.Tag.GetType() == typeof(Modul))
                                    {
                                        // Channels are merged into the module before the module is
                                        // merged into the interface, so the interface always
                                        // receives a module that already carries its channel list
                                        // from the tree.
                                        Modul m_Modul = tnKnoten.Tag as Modul;

                                        foreach (TreeNode tnKanal in tnKnoten.Nodes)
                                        {
                                            if (tnKanal.Tag.GetType() == typeof(Kanal))
                                            {
                                                Kanal k_Kanal = tnKanal.Tag as Kanal;
                                                m_Modul.KanalHinzufügen(k_Kanal);
                                            }
                                        }

                                        s_Schnittstelle.ModulHinzufügen(m_Modul);
                                    }
                                }

                                // The interface is added to the computer only after all its
                                // modules and switch modules have been merged into it. An
                                // interface node with no children is still added.
                                c_Computer.SchnittstelleHinzufügen(s_Schnittstelle);
                            }
                            else if (tnSchnittstelle.Tag.GetType() == typeof(VirtuellerKanal))
                            {
                                VirtuellerKanal vk_VirtuellerKanal = tnSchnittstelle.Tag as VirtuellerKanal;
                                c_Computer.VirtuellenKanalHinzufügen(vk_VirtuellerKanal);
                            }
                        }

                        Computerliste.Add(c_Computer);
                    }

                    return Computerliste;
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
                return null;
            }
        }


        // Die Methode gibt an, ob die Aufzeichnung läuft.
        bool priv_b_AufzeichnungLäuft;
        public bool AufzeichnungLäuft
        {
            get { return priv_b_AufzeichnungLäuft; }
            set { priv_b_AufzeichnungLäuft = value; }
        }

        public uc_BaumStruktur()
        {
            try
            {
                // The recording flag starts as false. After construction, only the
                // AufzeichnungLäuft setter changes it.
                priv_b_AufzeichnungLäuft = false;

                InitializeComponent();

                // With UserPaint set, the OnPaint override draws every visible node.
                // AllPaintingInWmPaint and double buffering stop the background from flickering
                // between paints.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

                priv_ColorMatrix = new System.Drawing.Imaging.ColorMatrix();
                priv_ImageAttributes = new System.Drawing.Imaging.ImageAttributes();

                // Werte für die Durchsichtning des Bildes setzen
                priv_ColorMatrix.Matrix33 = 0.65F;

                // Bilderattribute setzen.
                priv_ImageAttributes.SetColorMatrix(priv_ColorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                priv_b_SymbolBlinkenLassen = true;

                priv_tmr_AlarmeBlinkenLassen = new System.Windows.Forms.Timer();
                // 5000 ms is also the interval set again after each paint.
                priv_tmr_AlarmeBlinkenLassen.Interval = 5000; // in [ms]
                // The handler is attached once here. OnPaint's finally block attaches it again
                // after every paint, and each Tick removes one attachment.
                priv_tmr_AlarmeBlinkenLassen.Tick += new EventHandler(priv_tmr_AlarmeBlinkenLassen_Tick);


                // The tree starts empty. Root nodes are only created by ComputerHinzufügen, and
                // the interface, module and channel methods need such a root first, because they
                // look the computer up by its MAC key.
                this.Nodes.Clear();
                // FullRowSelect lets the selection cover the whole row. HideSelection hides the
                // selection while the control has no focus.
                this.FullRowSelect = true;
                this.HideSelection = true;

                // The GotFocus handler only calls Focus on this same control.
                this.GotFocus += new EventHandler(uc_BaumStruktur_GotFocus);

                // The first Tick comes about 5 s after construction. Each OnPaint sets the
                // interval to 5000 again and calls Start, so frequent painting keeps restarting
                // the timer.
                priv_tmr_AlarmeBlinkenLassen.Start();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Die Methode fügt ein neuen Kanal im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        /// <param name="in_Kanal"> Der Kanal, der hinzugefügt werden soll</param>
        public void KanalHinzufügen(string in_str_MACAdresse, string in_str_SchnittstellenName, Kanal in_Kanal)
        {
            try
            {
                // The method returns without effect for an empty tree or a null channel. An
                // unknown MAC address, an unknown interface, a BasisKanal that matches no module,
                // or an interface Tag of another type also leave the tree unchanged, and no
                // message is given.
                if (this.Nodes != null && 0 < this.Nodes.Count && in_Kanal != null)
                {
                    MethodInvoker mi_BNSKanalHinzufügen = null;
                    
                    // The computer index is looked up on the calling thread and reused inside the
                    // delegate when it runs.
                    int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                    if (_i32_ComputerNummer >= 0)
                    {
                        if (mi_BNSKanalHinzufügen == null)
                        {
                            mi_BNSKanalHinzufügen = new MethodInvoker(() =>
                            {
                                try
                                {
                                    if (this.Nodes[_i32_ComputerNummer].Nodes != null && 0 < this.Nodes[_i32_ComputerNummer].Nodes.Count)
                                    {
                                        // Key scheme: a computer node uses the MAC address, an
                                        // interface node uses "MAC/interface name", a module uses
                                        // the serial number, a channel uses "serial%channel
                                        // number", and a virtual channel uses the GUID in "P"
                                        // format. Lookups elsewhere depend on these keys.
                                        int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                                        if (_i32_SchnittstellenNummer >= 0)
                                        {
                                            TreeNode tn_Schnittstelle = this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer];
                                            if (tn_Schnittstelle != null && tn_Schnittstelle.Tag.GetType() == typeof(Schnittstelle))
                                            {
                                                Schnittstelle s_Schnittstelle = tn_Schnittstelle.Tag as Schnittstelle;
                                                // Module nodes are scanned in tree order.
                                                // SchaltModul and Knoten children are passed over,
                                                // because only an exact Modul Tag can take a
                                                // channel. The first module with a matching serial
                                                // number ends the scan, through the break statements
                                                // below.
                                                foreach (TreeNode tn_Knoten in tn_Schnittstelle.Nodes)
                                                {
                                                    if (tn_Knoten.Tag != null && tn_Knoten.Tag.GetType() == typeof(Modul))
                                                    {
                                                        {
                                                            Modul m_Modul = tn_Knoten.Tag as Modul;
                                                            if (m_Modul != null)
                                                            {
                                                                // A channel is placed under the module whose serial
                                                                // number equals the channel's BasisKanal.
                                                                if (m_Modul.SerienNummer == in_Kanal.BasisKanal)
                                                                {
                                                                    // The channel is added to the module object before
                                                                    // checking for an existing node, so this also
                                                                    // happens when only the node's Tag is replaced.
                                                                    m_Modul.KanalHinzufügen(in_Kanal);

                                                                    // Example: a module holds channel nodes 1, 2 and 3,
                                                                    // and in_Kanal has the same serial number and
                                                                    // channel number 2. Node 2 gets the new Tag, the
                                                                    // flag is set and no fourth node appears. With
                                                                    // channel number 4 the loop finds nothing, so a new
                                                                    // node is added at the end.
                                                                    bool _b_KanalErsetzt = false;
                                                                    foreach (TreeNode _tnKanal in tn_Knoten.Nodes)
                                                                    {
                                                                        if (_tnKanal.Tag != null && _tnKanal.Tag.GetType() == typeof(Kanal))
                                                                        {
                                                                            Kanal _k_Kanal = _tnKanal.Tag as Kanal;
                                                                            if (_k_Kanal != null)
                                                                            {
                                                                                // Both serial numbers are read through .Value here,
                                                                                // while the module match above compares SerienNummer
                                                                                // with BasisKanal directly.
                                                                                if (_k_Kanal.SerienNummer.Value == in_Kanal.SerienNummer.Value && _k_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                                                                {
                                                                                    // An existing node with the same serial number and
                                                                                    // channel number keeps its place; only its Tag is
                                                                                    // swapped.
                                                                                    _tnKanal.Tag = in_Kanal;
                                                                                    _b_KanalErsetzt = true;

                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    // After a replacement, this leaves the module loop
                                                                    // without adding a new node.
                                                                    if (_b_KanalErsetzt) break; 

                                                                    if (in_Kanal.BeschreibungName == null || in_Kanal.BeschreibungName == "")
                                                                    {
                                                                        if (in_Kanal.Bezeichner != "" && in_Kanal.Bezeichner != null)
                                                                        {
                                                                            String _str_Beschreibung = in_Kanal.SerienNummer.ToString() + " (" + in_Kanal.KanalNummer.ToString() + ")";
                                                                        }
                                                                        else
                                                                        {
                                                                            String _str_Beschreibung = in_Kanal.SerienNummer.ToString() + " - " + in_Kanal.Bezeichner;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        String _str_Beschreibung = in_Kanal.BeschreibungName;
                                                                    }

                                                                    if (in_Kanal.BeschreibungText == null || in_Kanal.BeschreibungText == "")
                                                                    {
                                                                        String _str_BeschreibungsText = in_Kanal.SerienNummer.ToString() + " (" + in_Kanal.KanalNummer.ToString() + ")";
                                                                    }
                                                                    else
                                                                    {
                                                                        String _str_BeschreibungsText = in_Kanal.BeschreibungText;
                                                                    }

                                                                    // The visible node text comes from BeschreibungText.
                                                                    // DrawCustomNode later overwrites it with the serial
                                                                    // label and name.
                                                                    TreeNode tnKanal = tn_Knoten.Nodes.Add(in_Kanal.SerienNummer.ToString() + "%" + in_Kanal.KanalNummer.ToString(), in_Kanal.BeschreibungText);
                                                                    // Search loops identify channel nodes by this Tag's
                                                                    // exact type Kanal rather than by the node key, so
                                                                    // the Tag must be set for the node to take part in
                                                                    // later updates.
                                                                    tnKanal.Tag = in_Kanal;

                                                                    // This break leaves the module loop. The channel
                                                                    // goes under the first matching module only, even if
                                                                    // a later module node has the same serial number.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                                }
                            });
                        }

                        // When posted from a worker thread, the channel only appears after the
                        // delegate has run on the UI thread. A ComputerListe read right after this
                        // call on the same worker thread may not include it yet.
                        if (this.InvokeRequired) this.BeginInvoke(mi_BNSKanalHinzufügen);
                        else mi_BNSKanalHinzufügen();
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode fügt ein neues Modul im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        /// <param name="in_Modul"> Das Modul, das hinzugefügt werden soll</param>
        public void ModulHinzufügen(string in_str_MACAdresse, string in_str_SchnittstellenName, Modul in_Modul)
        {
            try
            {
                MethodInvoker mi_BNSModulHinzufügen = null;

                // The computer index is found on the calling thread and captured. The interface
                // lookup and every node change happen inside the delegate, at the time it runs.
                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    if (mi_BNSModulHinzufügen == null)
                    {
                        mi_BNSModulHinzufügen = new MethodInvoker(() =>
                        {
                            try
                            {
                                int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                                if (_i32_SchnittstellenNummer >= 0)
                                {
                                    TreeNode tn_Schnittstelle = this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer];
                                    // A found interface node must carry exactly a Schnittstelle
                                    // Tag. Otherwise the module is not added, and nothing is
                                    // reported.
                                    if (tn_Schnittstelle != null && tn_Schnittstelle.Tag.GetType() == typeof(Schnittstelle))
                                    {
                                        Schnittstelle s_Schnittstelle = tn_Schnittstelle.Tag as Schnittstelle;

                                        bool _b_ModulErsetzt = false;
                                        foreach (TreeNode tn_Knoten in tn_Schnittstelle.Nodes)
                                        {
                                            if (tn_Knoten.Tag != null && tn_Knoten.Tag.GetType() == typeof(Modul))
                                            {
                                                Modul m_Modul = tn_Knoten.Tag as Modul;

                                                // Modules match on SerienNummer with ==. This is the
                                                // same field whose string form is the node key. A
                                                // different serial number falls through and leads to
                                                // a new node being added below.
                                                if (m_Modul.SerienNummer == in_Modul.SerienNummer)
                                                {
                                                    // An existing module node keeps its position and
                                                    // children; its channels are then merged one by one
                                                    // through KanalHinzufügen.
                                                    tn_Knoten.Tag = in_Modul;

                                                    foreach (Kanal _k_Kanal in in_Modul.Kanäle)
                                                    {
                                                        // On the UI thread this call runs synchronously
                                                        // inside the current delegate. From another thread
                                                        // it is queued behind it.
                                                        KanalHinzufügen(in_str_MACAdresse, in_str_SchnittstellenName, _k_Kanal);
                                                    }

                                                    _b_ModulErsetzt = true;

                                                    // The scan ends at the first matching module. Any
                                                    // later node with the same serial number keeps its
                                                    // old Tag.
                                                    break;
                                                }
                                            }
                                        }

                                        if (!_b_ModulErsetzt)
                                        {
                                            // New module nodes show GeräteType as their text.
                                            // DrawCustomNode writes GeräteType again on every
                                            // paint, so text set here alone would not last.
                                            String _str_Beschreibung = in_Modul.GeräteType;

                                            TreeNode tnModul = tn_Schnittstelle.Nodes.Add(in_Modul.SerienNummer.ToString(), _str_Beschreibung);
                                            tnModul.Tag = in_Modul;

                                            // Channels are placed only after the module node
                                            // exists, because KanalHinzufügen looks for a Modul
                                            // node whose serial number equals each channel's
                                            // BasisKanal. A channel whose BasisKanal differs from
                                            // this module's serial number ends up under another
                                            // matching module, or nowhere.
                                            foreach (Kanal _k_Kanal in in_Modul.Kanäle)
                                            {
                                                KanalHinzufügen(in_str_MACAdresse, in_str_SchnittstellenName, _k_Kanal);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                            }
                        });
                    }

                    if (this.InvokeRequired) this.BeginInvoke(mi_BNSModulHinzufügen);
                    else mi_BNSModulHinzufügen();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode fügt einen virtuellen Kanal im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_VirtuellerKanal">Der virtuelle Kanal, der hinzugefügt werden soll</param>
        public void VirtuellenKanalHinzufügen(string in_str_MACAdresse, VirtuellerKanal in_VirtuellerKanal)
        {
            MethodInvoker mi_BNSVirtuellenKanalHinzufügen = null;

            try
            {
                if(mi_BNSVirtuellenKanalHinzufügen == null)
                {
                    // Unlike ModulHinzufügen, the computer lookup itself is inside the delegate,
                    // so it uses the tree as it is at run time. The delegate has no catch of its
                    // own. Run directly, an exception reaches the catch below; posted with
                    // BeginInvoke, it is raised on the UI thread outside this method.
                    mi_BNSVirtuellenKanalHinzufügen = new MethodInvoker(()=>{

                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    // Only direct children of the computer node are searched, since virtual
                    // channels sit there beside the interface nodes. Matching uses Guid equality
                    // on the GUID property.
                    foreach (TreeNode _tnVirtuellenKanal in this.Nodes[_i32_ComputerNummer].Nodes)
                    {
                        if (_tnVirtuellenKanal.Tag != null && _tnVirtuellenKanal.Tag.GetType() == typeof(VirtuellerKanal))
                        {
                            VirtuellerKanal _vk_VirtuellerKanal = _tnVirtuellenKanal.Tag as VirtuellerKanal;

                            if (_vk_VirtuellerKanal.GUID == in_VirtuellerKanal.GUID)
                            {
                                _tnVirtuellenKanal.Tag = in_VirtuellerKanal;

                                // If a virtual channel with the same GUID already exists, only its
                                // Tag is swapped and no node is added.
                                return;
                            }
                        }
                    }

                    // The node is looked up again by its key right after Add and receives its Tag
                    // there.
                    this.Nodes[_i32_ComputerNummer].Nodes.Add(in_VirtuellerKanal.GUID.ToString("P"), in_VirtuellerKanal.BeschreibungName);

                    // IndexOfKey returns the first child with this key. Because an existing
                    // virtual channel with the same GUID already returned early above, the node
                    // found is the one just appended.
                    int _i32_VirtuellerKanalNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_VirtuellerKanal.GUID.ToString("P"));
                    if (_i32_VirtuellerKanalNummer >= 0)
                    {
                        this.Nodes[_i32_ComputerNummer].Nodes[_i32_VirtuellerKanalNummer].Tag = in_VirtuellerKanal;
                    }
                }});
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSVirtuellenKanalHinzufügen);
                else mi_BNSVirtuellenKanalHinzufügen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode entfernt einen virtuellen Kanal aus der Baumstruktur.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_GUID">Guid des virtuellen Kanals</param>
        public void VirtuellenKanalEntfernen(string in_str_MACAdresse, Guid in_GUID)
        {
            MethodInvoker mi_BNSVirtuellenKanalEntfernen = null;

            try
            {
                if (mi_BNSVirtuellenKanalEntfernen == null)
                {
                    // The delegate resolves the computer at run time and removes at most one node.
                    // An unknown MAC address or GUID leaves the tree unchanged. Like the add
                    // variant, this delegate has no catch of its own.
                    mi_BNSVirtuellenKanalEntfernen = new MethodInvoker(() =>
                    {
                        int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                        if (_i32_ComputerNummer >= 0)
                        {
                            foreach (TreeNode _tnVirtuellenKanal in this.Nodes[_i32_ComputerNummer].Nodes)
                            {
                                if (_tnVirtuellenKanal.Tag != null && _tnVirtuellenKanal.Tag.GetType() == typeof(VirtuellerKanal))
                                {
                                    VirtuellerKanal _vk_VirtuellerKanal = _tnVirtuellenKanal.Tag as VirtuellerKanal;

                                    if (_vk_VirtuellerKanal.GUID == in_GUID)
                                    {
                                        // Remove changes the collection being enumerated. The
                                        // break right after it ends the foreach before the
                                        // enumerator moves on.
                                        this.Nodes[_i32_ComputerNummer].Nodes.Remove(_tnVirtuellenKanal);

                                        break;
                                    }
                                }
                            }
                        }
                    });
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSVirtuellenKanalEntfernen);
                else mi_BNSVirtuellenKanalEntfernen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode fügt ein neues Schaltmodul im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        /// <param name="in_SchaltModul">Das Schaltmodul, das hinzugefügt werden soll</param>
        public void SchaltModulHinzufügen(string in_str_MACAdresse, string in_str_SchnittstellenName, SchaltModul in_SchaltModul)
        {
            
            try
            {
                MethodInvoker mi_BNSSchaltModul = null;

                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    if (mi_BNSSchaltModul == null)
                    {
                        mi_BNSSchaltModul = new MethodInvoker(() =>
                        {
                            // Unlike the module and channel methods, this does not check the Tag
                            // type of the interface node. Any node with the key MAC/name receives
                            // the switch module, and an unknown interface leaves the tree
                            // unchanged.
                            int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                            if (_i32_SchnittstellenNummer >= 0)
                            {
                                TreeNode tn_Schnittstelle = this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer];
                                if (tn_Schnittstelle != null)
                                {
                                    String _str_Beschreibung = "";

                                    // An existing switch module node is removed and added again,
                                    // so it moves to the end of the interface's list.
                                    TreeNode tnModul = tn_Schnittstelle.Nodes[in_SchaltModul.SerienNummer.ToString()];
                                    if (tnModul != null)
                                    {
                                        tn_Schnittstelle.Nodes.Remove(tnModul);
                                    }

                                    // The node text is GeräteType. On paint, DrawCustomNode
                                    // replaces it with the serial-number label, Identifikation and
                                    // BeschreibungName on two lines.
                                    _str_Beschreibung = in_SchaltModul.GeräteType;

                                    tnModul = tn_Schnittstelle.Nodes.Add(in_SchaltModul.SerienNummer.ToString(), _str_Beschreibung);
                                    // The new node has no children. Switch outputs are not turned
                                    // into nodes here, and any children of a removed old node are
                                    // gone with it.
                                    tnModul.Tag = in_SchaltModul;
                                }
                            }
                        });
                    }

                    if (this.InvokeRequired) this.BeginInvoke(mi_BNSSchaltModul);
                    else mi_BNSSchaltModul();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode löscht alle Module einer Schnittstelle im Baumstruktur.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        public void AlleModuleLöschen(string in_str_MACAdresse, string in_str_SchnittstellenName)
        {
            MethodInvoker mi_BNSModuleLöschen = null;

            try
            {
                if (mi_BNSModuleLöschen == null)
                {
                    // Computer and interface are both looked up when the delegate runs. A worker
                    // thread may therefore call this before the nodes exist, as long as they exist
                    // by the time the posted delegate executes.
                    mi_BNSModuleLöschen = new MethodInvoker(() =>
                    {
                        int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                        if (_i32_ComputerNummer >= 0)
                        {
                            int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                            if (_i32_SchnittstellenNummer >= 0)
                            {
                                TreeNode tn_Schnittstelle = this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer];

                                // Clears the child nodes and empties the interface object in the
                                // Tag through AllesLöschen. The same object stays in the Tag.
                                tn_Schnittstelle.Nodes.Clear();

                                if (tn_Schnittstelle.Tag != null)
                                {
                                    Schnittstelle s_Schnittstelle = tn_Schnittstelle.Tag as Schnittstelle;

                                    if (s_Schnittstelle != null)
                                    {
                                        s_Schnittstelle.AllesLöschen();
                                    }
                                    // If the Tag was not a Schnittstelle, as yields null and this
                                    // assignment clears the Tag. For a Schnittstelle, the same
                                    // object, now emptied, is stored back.
                                    tn_Schnittstelle.Tag = s_Schnittstelle;
                                }
                            }
                        }
                    }
                    );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSModuleLöschen);
                else mi_BNSModuleLöschen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode fügt eine neue Schnittstelle im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_Schnittstelle">Die Schnittstelle, die hinzugefügt werden soll</param>
        public void SchnittstelleHinzufügen(string in_str_MACAdresse, Schnittstelle in_Schnittstelle)
        {
            MethodInvoker mi_BNSSchnittstelle = null;

            try
            {
                if (mi_BNSSchnittstelle == null)
                {
                    // Computer and interface are resolved at run time. This delegate has no catch
                    // of its own, so a null in_Schnittstelle throws into the outer catch when run
                    // directly, or on the UI thread when posted.
                    mi_BNSSchnittstelle = new MethodInvoker(() =>
                    {
                        int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                        if (_i32_ComputerNummer >= 0)
                        {
                            // The key is the MAC address, a slash and the interface name. Every
                            // method that finds this interface builds the same string, so an
                            // interface whose SchnittstellenName differs from the stored key is
                            // not found by them.
                            int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_Schnittstelle.SchnittstellenName);
                            if (_i32_SchnittstellenNummer >= 0)
                            {
                                // An existing interface node is removed together with its whole
                                // subtree before being added again at the end.
                                this.Nodes[_i32_ComputerNummer].Nodes.RemoveAt(_i32_SchnittstellenNummer);
                            }

                            // The node text is the bare interface name only until the next paint.
                            // DrawCustomNode then replaces it with the text from
                            // ToolTipTextGenerieren(Schnittstelle).
                            TreeNode tnSchnittstelle = this.Nodes[_i32_ComputerNummer].Nodes.Add(in_str_MACAdresse + "/" + in_Schnittstelle.SchnittstellenName, in_Schnittstelle.SchnittstellenName);

                            // es muss auch das Tag gesetzt werden
                            tnSchnittstelle.Tag = in_Schnittstelle;

                            // Modules are added before switch modules, so under a newly added
                            // interface the modules come first.
                            foreach (Modul _m_Modul in in_Schnittstelle.Module)
                            {
                                // These calls run on the UI thread inside this delegate, so
                                // InvokeRequired is false for them. Each module, with its
                                // channels, is in the tree before the next module is handled.
                                this.ModulHinzufügen(in_str_MACAdresse, in_Schnittstelle.SchnittstellenName, _m_Modul);
                            }
                            
                            foreach (SchaltModul _sm_SchaltModul in in_Schnittstelle.SchaltModule)
                            {
                                this.SchaltModulHinzufügen(in_str_MACAdresse, in_Schnittstelle.SchnittstellenName, _sm_SchaltModul);
                            }
                        }
                    }
                    );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSSchnittstelle);
                else mi_BNSSchnittstelle();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode entfern eine  Schnittstelle  im Baumstruktur.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        public void SchnittstelleEntfernen(string in_str_MACAdresse, string in_str_SchnittstellenName)
        {
            MethodInvoker mi_BNSSchnittstelleEntfernen = null;

            try
            {
                // The lookup happens here to decide whether to post at all, and again inside the
                // delegate. A posted delegate may run after the interface was removed or after its
                // index shifted.
                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                    if (_i32_SchnittstellenNummer >= 0)
                    {
                        if (mi_BNSSchnittstelleEntfernen == null)
                        {
                            mi_BNSSchnittstelleEntfernen = new MethodInvoker(() =>
                            {
                                _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                                if (_i32_ComputerNummer >= 0)
                                {
                                    _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                                    if (_i32_SchnittstellenNummer >= 0)
                                    {
                                        // RemoveAt drops the interface node together with every
                                        // module, switch module and channel node below it.
                                        this.Nodes[_i32_ComputerNummer].Nodes.RemoveAt(_i32_SchnittstellenNummer);
                                    }
                                }
                            }
                            );
                        }

                        if (this.InvokeRequired) this.BeginInvoke(mi_BNSSchnittstelleEntfernen);
                        else mi_BNSSchnittstelleEntfernen();
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode ändert eine neue Schnittstelle im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_Schnittstelle">Schnittstellenname</param>
        public void SchnittstelleÄndern(string in_str_MACAdresse, Schnittstelle in_Schnittstelle)
        {
            try
            {
                MethodInvoker mi_BNSSchnittstelleGeändert = null;

                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    if (mi_BNSSchnittstelleGeändert == null)
                    {
                        mi_BNSSchnittstelleGeändert = new MethodInvoker(() =>
                        {
                            // If the computer node is gone when the delegate runs, IndexOfKey
                            // gives -1 and indexing Nodes with it throws. A posted delegate has no
                            // catch here.
                            _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                            int _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_Schnittstelle.SchnittstellenName);
                            if (_i32_SchnittstellenNummer >= 0)
                            {
                                // Only the Tag is swapped. Node text, position and child nodes
                                // stay, so modules inside the new object only appear as nodes
                                // through ModulHinzufügen or SchnittstelleHinzufügen.
                                this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer].Tag = in_Schnittstelle;
                            }
                        }
                        );
                    }

                    if (this.InvokeRequired) this.BeginInvoke(mi_BNSSchnittstelleGeändert);
                    else mi_BNSSchnittstelleGeändert();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode ändert den Schnittstellenstatus einer neue Schnittstelle im Baumstruktur ein.
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        /// <param name="in_str_SchnittstellenName">Schnittstellenname</param>
        /// <param name="in_SchnittstellenStatus">Der Schnittstellenstatus</param>
        public void SchnittstellenStatusÄndern(string in_str_MACAdresse, string in_str_SchnittstellenName, Schnittstelle.Status in_SchnittstellenStatus)
        {
            try
            {
                MethodInvoker mi_BNSSchnittstellenStatusÄndern = null;

                // Den richtigen ComputerKnoten erkennen
                int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_ComputerNummer >= 0)
                {
                    if(mi_BNSSchnittstellenStatusÄndern == null)
                    {
                        mi_BNSSchnittstellenStatusÄndern = new MethodInvoker(() =>
                                                                                 {
                                                                                     // Both indices are read again at run time. A
                                                                                     // vanished computer makes the index -1, and the
                                                                                     // indexing below then throws.
                                                                                     _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                                                                                     int _i32_SchnittstellenNummer;
                                                                                     _i32_SchnittstellenNummer = this.Nodes[_i32_ComputerNummer].Nodes.IndexOfKey(in_str_MACAdresse + "/" + in_str_SchnittstellenName);
                                                                                     // The direct cast throws for a Tag that is not a
                                                                                     // Schnittstelle. The status is written into the
                                                                                     // object already in the Tag. DrawCustomNode reads
                                                                                     // that object on the next paint to create, move or
                                                                                     // remove the interface's progress bar.
                                                                                     if (_i32_SchnittstellenNummer >= 0)
                                                                                     {
                                                                                         ((Schnittstelle)this.Nodes[_i32_ComputerNummer].Nodes[_i32_SchnittstellenNummer].Tag).SchnittstellenStatus = in_SchnittstellenStatus;
                                                                                         // Clears the pending-redraw flag first, so a status
                                                                                         // change always forces a repaint even if an earlier
                                                                                         // request is still queued.
                                                                                         _b_EsWirdNeuGezeichnet = false;
                                                                                         BaumstrukturNeuZeichnen();
                                                                                     }
                                                                                 }
                                                                            );
                    }

                    if (this.InvokeRequired) this.BeginInvoke(mi_BNSSchnittstellenStatusÄndern);
                    else mi_BNSSchnittstellenStatusÄndern();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode Löscht alle Schnittstelle aus Baumstruktur
        /// </summary>
        /// <param name="in_str_MACAdresse">MACAdresse des Computers</param>
        public void AlleSchnittstellenEntfernen(string in_str_MACAdresse)
        {
            MethodInvoker mi_BNSAlleSchnittstellenEntfernen = null;

            try
            {
                if (mi_BNSAlleSchnittstellenEntfernen == null)
                {
                    mi_BNSAlleSchnittstellenEntfernen = new MethodInvoker(() =>
                    {
                        int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                        if (_i32_ComputerNummer >= 0)
                        {
                            // Clears all children of the computer, virtual channel nodes included,
                            // while the computer node and its Tag stay. Example: a computer with
                            // two interfaces and one virtual channel has no child nodes left
                            // afterwards.
                            this.Nodes[_i32_ComputerNummer].Nodes.Clear();
                        }
                    }
                    );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSAlleSchnittstellenEntfernen);
                else mi_BNSAlleSchnittstellenEntfernen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode löscht alles im Baumstruktur.
        /// </summary>
        public void AllesEntfernen()
        {
            MethodInvoker mi_BNSAllesLöschen = null;

            try
            {
                if (mi_BNSAllesLöschen == null)
                {
                    mi_BNSAllesLöschen = new MethodInvoker(() =>
                                                                {
                                                                    // Root nodes and their Computer Tags stay, so later
                                                                    // interface and virtual-channel adds still find the
                                                                    // computers by MAC address. AlleComputerEntfernen
                                                                    // removes the roots as well.
                                                                    foreach (TreeNode ComputerKnoten in this.Nodes)
                                                                    {
                                                                        // Sämtliche Unterknoten des Computerknotens löschen.
                                                                        ComputerKnoten.Nodes.Clear();
                                                                    }
                                                                }
                                                            );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSAllesLöschen);
                else mi_BNSAllesLöschen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode löscht alle virtuellen Kanäle eines Computers im Baumstruktur.
        /// </summary>
        public void AlleVirtuellenKänalEntfernen(string in_str_MACAdresse)
        {
            MethodInvoker mi_BNSAlleVirtuelleKänaleEntfernen = null;

            try
            {
                if (mi_BNSAlleVirtuelleKänaleEntfernen == null)
                {
                    mi_BNSAlleVirtuelleKänaleEntfernen = new MethodInvoker(() =>
                    {
                        // Alle virtuellen KanalObjekte
                        int _i32_ComputerNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                        if (_i32_ComputerNummer >= 0)
                        {
                            // The loop counts backwards so that removing a node does not shift the
                            // indices still to be visited.
                            for (int _i32_KnotenIndex = this.Nodes[_i32_ComputerNummer].Nodes.Count - 1; _i32_KnotenIndex >= 0; _i32_KnotenIndex--)
                            {
                                TreeNode _tnVirtueleKänale = this.Nodes[_i32_ComputerNummer].Nodes[_i32_KnotenIndex];
                                // Only exact VirtuellerKanal Tags are removed. Interface nodes and
                                // nodes without a Tag stay.
                                if (_tnVirtueleKänale.Tag != null && _tnVirtueleKänale.Tag.GetType() == typeof(VirtuellerKanal))
                                {
                                    Nodes[_i32_ComputerNummer].Nodes.Remove(_tnVirtueleKänale);
                                }
                            }
                        }
                    }
                    );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSAlleVirtuelleKänaleEntfernen);
                else mi_BNSAlleVirtuelleKänaleEntfernen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode fügt ein neuer Computer im Baumstruktur ein.
        /// </summary>
        /// <param name="in_Computer"> Der Computer, der hinzugefügt werden soll</param>
        public void ComputerHinzufügen(Computer in_Computer)
        {
            MethodInvoker mi_BNSComputer = null;

            try
            {
                if(mi_BNSComputer == null)
                {
                    mi_BNSComputer = new MethodInvoker(() =>
                                                            {
                                                                // The MAC address is the root key that every other
                                                                // method searches with IndexOfKey, and it is the
                                                                // first part of each interface key. Later calls must
                                                                // therefore pass exactly the same string.
                                                                int _i32_KnotenNummer = this.Nodes.IndexOfKey(in_Computer.MACAdresse);
                                                                // An existing computer node with the same MAC
                                                                // address is replaced and moves to the end. The node
                                                                // text is the IP address.
                                                                if (_i32_KnotenNummer >= 0) this.Nodes.RemoveAt(_i32_KnotenNummer);

                                                                // Den Baumknoten fügen wir einfach am Ende der Liste hirzu.
                                                                TreeNode tnKnotenNeu = this.Nodes.Add(in_Computer.MACAdresse, in_Computer.IPAdresse.ToString());

                                                                // Dem Knotenelement das Tag zuweisen.
                                                                tnKnotenNeu.Tag = in_Computer;

                                                                // Alle Knoten im Knoten erfassen
                                                                foreach(Schnittstelle _s_Schnittstelle in in_Computer.Schnittstellen)
                                                                {
                                                                    // Interfaces are added before virtual channels, so a
                                                                    // freshly added computer lists its interface nodes
                                                                    // first and its virtual channel nodes after them.
                                                                    // These nested calls run synchronously, because the
                                                                    // delegate already executes on the UI thread.
                                                                    this.SchnittstelleHinzufügen(in_Computer.MACAdresse, _s_Schnittstelle);
                                                                }

                                                                // Virtuellen Kanäle auch einfügen
                                                                foreach (VirtuellerKanal _vk_VirtuellerKanal in in_Computer.VirtuelleKanäle)
                                                                {
                                                                    this.VirtuellenKanalHinzufügen(in_Computer.MACAdresse, _vk_VirtuellerKanal);
                                                                }
                                                            }
                                                        );
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSComputer);
                else mi_BNSComputer();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode löscht den angegebenen Computer im Baumstruktur
        /// </summary>
        /// <param name="in_str_MACAdresse"> Die Computer MAC Adresse</param>
        public void ComputerEntfernen(string in_str_MACAdresse)
        {
            MethodInvoker mi_BNSComputerEntfernen = null;

            try
            {
                // The existence check on the calling thread only decides whether to post. The
                // delegate looks the index up again, because other posted delegates may have
                // shifted the roots in between.
                int _i32_KnotenNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                if (_i32_KnotenNummer >= 0)
                {
                    if(mi_BNSComputerEntfernen == null)
                    {
                        mi_BNSComputerEntfernen = new MethodInvoker(() =>
                                                                        {
                                                                            // If the computer is gone when the delegate runs,
                                                                            // IndexOfKey yields -1 and RemoveAt throws
                                                                            // ArgumentOutOfRangeException. When the delegate was
                                                                            // posted, this method does not catch that exception.
                                                                            _i32_KnotenNummer = this.Nodes.IndexOfKey(in_str_MACAdresse);
                                                                            this.Nodes.RemoveAt(_i32_KnotenNummer);
                                                                        }
                                                                    );
                    }

                    if (this.InvokeRequired) this.BeginInvoke(mi_BNSComputerEntfernen);
                    else mi_BNSComputerEntfernen();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode löscht alle Computer im Baumstruktur
        /// </summary>
        public void AlleComputerEntfernen()
        {
            MethodInvoker mi_BNSAlleComputerEntfernen = null;

            try
            {
                if(mi_BNSAlleComputerEntfernen == null)
                {
                    // Clears the roots and all their subtrees. Afterwards every MAC lookup returns
                    // -1, so the interface, module and channel methods change nothing until
                    // ComputerHinzufügen runs again.
                    mi_BNSAlleComputerEntfernen = new MethodInvoker(() => {this.Nodes.Clear();});
                }

                if (this.InvokeRequired) this.BeginInvoke(mi_BNSAlleComputerEntfernen);
                else mi_BNSAlleComputerEntfernen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Builds the computer tooltip that DrawCustomNode assigns to the computer node on each
        /// paint.
        /// </summary>
        private string ToolTipTextGenerieren(Computer in_Computer)
        {
            String _str_Beschreibung = "";

            try
            {
                // The tooltip has two lines, MAC address then IP address, each prefixed by a
                // localized label. If building fails, whatever was built so far is returned, which
                // may be an empty string.
                _str_Beschreibung = String.Format("{0}: {1}", Lokalisierung.Properties.Resources.Labels_MACAdresse, in_Computer.MACAdresse);

                _str_Beschreibung += String.Format("\r\n{0}: {1}", Lokalisierung.Properties.Resources.Labels_IPAdresse, in_Computer.IPAdresse);
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            return _str_Beschreibung;
        }
        private string ToolTipTextGenerieren(Schnittstelle in_Schnittstelle)
        {
            String _str_Beschreibung = "";
            try
            {
                // The system name prefix is only used when SystemName is not empty and PluginType
                // is set.
                if (in_Schnittstelle.SystemName != "" && in_Schnittstelle.PluginType != null)
                {
                    // Example with SystemName S1, interface name IF1, a set PluginType, modules
                    // with 12 channels and status Gestartet: first the MessSystem label followed
                    // by S1 IF1 and a line break, then 12 with the assigned-channels label, then
                    // S1 again with the module-search label and three dots.
                    _str_Beschreibung = String.Format("{0} {1} {2}\r\n",
                                                      Lokalisierung.Properties.Resources.Labels_MessSystem,
                                                      in_Schnittstelle.SystemName,
                                                      in_Schnittstelle.SchnittstellenName);
                }
                else
                {
                    _str_Beschreibung = String.Format("{0}\r\n",
                                                      in_Schnittstelle.SchnittstellenName);
                }

                // The channel count is only shown when the interface has modules and at least one
                // channel.
                if (in_Schnittstelle.Module.Count > 0 && in_Schnittstelle.AnzahlDerVorhandenenKanäle > 0)
                {
                    _str_Beschreibung += string.Format("{0} {1}",
                                                    in_Schnittstelle.AnzahlDerVorhandenenKanäle,
                                                    Lokalisierung.Properties.Resources.Labels_ZugewieseneKanäle);
                }

                // Only these four states append a suffix, and each suffix starts with a space on
                // the channel-count line. Any other state leaves the text as built above.
                switch (in_Schnittstelle.SchnittstellenStatus)
                {
                    case Schnittstelle.Status.Initialisiert:
                    case Schnittstelle.Status.Gestartet:
                        _str_Beschreibung += String.Format(" {0} {1}...", in_Schnittstelle.SystemName, Lokalisierung.Properties.Resources.Labels_ModuleSuchen);
                        break;
                    case Schnittstelle.Status.AufzeichnungStartet:
                        _str_Beschreibung += String.Format(" {0}", Lokalisierung.Properties.Resources.Labels_AufzeichnungLäuft);
                        break;
                    case Schnittstelle.Status.AufzeichnungBeendet:
                        _str_Beschreibung += String.Format(" {0}", Lokalisierung.Properties.Resources.Labels_AufzeichnungBeendet);
                        break;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            return _str_Beschreibung;
        }
        private string ToolTipTextGenerieren(Knoten in_Knoten)
        {
            String _str_Beschreibung = "";

            try
            {
                // A Knoten tooltip is the object's BeschreibungText as it is. DrawCustomNode shows
                // the object's GeräteType as the row text.
                _str_Beschreibung = in_Knoten.BeschreibungText;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            return _str_Beschreibung;
        }
        private string ToolTipTextGenerieren(Modul in_Modul)
        {
            String _str_Beschreibung = "";

            try
            {
                // The first line is GeräteType. Then there is one line for each non-null channel,
                // with the channel label, its number and that channel's own multi-line tooltip. A
                // failure for one channel is logged, and the loop continues with the next.
                _str_Beschreibung = in_Modul.GeräteType;

                if (in_Modul.Kanäle != null)
                {
                    foreach (Kanal _k_Kanal in in_Modul.Kanäle)
                    {
                        if (_k_Kanal != null)
                        {
                            try
                            {
                                _str_Beschreibung += "\r\n" + Lokalisierung.Properties.Resources.Labels_Kanal + ":" + _k_Kanal.KanalNummer + " " + ToolTipTextGenerieren(_k_Kanal);
                            }
                            catch (Exception ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex, false);
            }

            return _str_Beschreibung;
        }
        private string ToolTipTextGenerieren(SchaltModul in_SchaltModul)
        {
            String _str_Beschreibung = "";

            try
            {
                // Starts with the serial number's string form. BeschreibungName follows in double
                // quotes after a colon, and BeschreibungText on a new line, each only when not
                // null. An empty string still adds the separators.
                _str_Beschreibung += in_SchaltModul.SerienNummer;
                if (in_SchaltModul.BeschreibungName != null)
                {
                    _str_Beschreibung += ": " + '"' + in_SchaltModul.BeschreibungName + '"';
                }

                if (in_SchaltModul.BeschreibungText != null)
                {
                    _str_Beschreibung += "\r\n" + in_SchaltModul.BeschreibungText;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                // If building the text fails, the tooltip falls back to the bare serial number.
                _str_Beschreibung = in_SchaltModul.SerienNummer.ToString();
            }

            return _str_Beschreibung;
        }
        private string ToolTipTextGenerieren(Kanal in_Kanal)
        {
            String _str_Beschreibung = "";

            try
            {
                // With a description name, the first line is the quoted name, Identifikation in
                // parentheses, and the channel label with its number. Without a name, GeräteType
                // and Identifikation joined by a dash take the place of the name.
                if (in_Kanal.BeschreibungName != null && in_Kanal.BeschreibungName != "")
                {
                    _str_Beschreibung = "\"" + in_Kanal.BeschreibungName + "\"" +" (" + in_Kanal.Identifikation + ") " + Lokalisierung.Properties.Resources.Labels_Kanal + " " + in_Kanal.KanalNummer;
                }
                else
                {
                    _str_Beschreibung = in_Kanal.GeräteType + " - " + in_Kanal.Identifikation + " " + Lokalisierung.Properties.Resources.Labels_Kanal + " " + in_Kanal.KanalNummer;
                }

                if (in_Kanal.BeschreibungText != null && in_Kanal.BeschreibungText != "")
                {
                    // Every detail line after the first starts with CR LF and a tab character, so
                    // it appears indented in the tooltip.
                    _str_Beschreibung += "\r\n" + "	" + in_Kanal.BeschreibungText;
                }

                // The measurement-type line needs both AnzeigeMessart and AnzeigeEinheit. Their
                // localized names come from the Messarten and Einheiten tables, and the unit is
                // put in square brackets.
                if (in_Kanal.AnzeigeMessart != null && in_Kanal.AnzeigeEinheit != null)
                {
                    _str_Beschreibung += "\r\n" + "	" + Lokalisierung.Properties.Resources.Labels_Messart + ":" + Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart) +
                        " [" + Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit) + "]";
                }

                if (in_Kanal.VerwendeKanalInAufzeichnung == true)                          // Abfrage für Modulstatus "In Aufzeichnung"
                {
                    // FehlerCode for the Messwert value type is called once for the test and once
                    // more for the localized message lookup.
                    if (in_Kanal.FehlerCode(WerteTypen.WerteTyp.Messwert) != 0)    // Abfrage für Fehlercode
                    {
                        _str_Beschreibung += "\r\n" + "	" + Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(in_Kanal.FehlerCode(WerteTypen.WerteTyp.Messwert));
                    }

                    if (in_Kanal.StatusCode != null)                                    // Abfrage für Statuscode
                    {
                        // The status line is only added for a nonzero status. A zero status adds
                        // nothing.
                        if (in_Kanal.StatusCode != 0 || in_Kanal.StatusCode == null)
                        {
                            _str_Beschreibung += "\r\n" + "	" + Lokalisierung.Properties.Resources.Labels_Status + ": " + Lokalisierung.Lokalisierung.SystemStatus.GetText((long)in_Kanal.StatusCode);
                        }
                    }
                }
                else
                {
                    // A channel outside recording gets this line instead of the error and status
                    // lines.
                    _str_Beschreibung += "\r\n" + "	" + Lokalisierung.Properties.Resources.Labels_NichtInAufzeichnung;
                }

                // The cycle-time line comes last in both branches. ZyklusZeit is shown with its
                // own ToString format.
                _str_Beschreibung += "\r\n" + "	" + Lokalisierung.Properties.Resources.Labels_ZyklusZeit + ": " + in_Kanal.ZyklusZeit.ToString();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                // If building the text fails, the tooltip falls back to "serial - (channel
                // number)".
                _str_Beschreibung = in_Kanal.SerienNummer + " - " + "(" + in_Kanal.KanalNummer + ")";
            }

                    
            return _str_Beschreibung;
        }

        /// <summary>
        /// Die Methode ermittelt den zugehörigen Computer zu einer angegebenen Schnittstelle.
        /// </summary>
        /// <param name="in_Schnittstelle">Schnittstelle</param>
        /// <param name="out_Computer">Computer</param>
        public void ZugehörigenComputerErmitteln(Schnittstelle in_Schnittstelle, out Computer out_Computer)
        {
            out_Computer = null;

            try
            {
                // break only leaves the innermost loop, so the search continues over the remaining
                // computers and the last match is returned. out_Computer stays null when nothing
                // matches.
                for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                {
                    for (short _i16_SchnittstellenNummer = 0; _i16_SchnittstellenNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_SchnittstellenNummer++)
                    {
                        // Tag.GetType() has no null check here. A computer child without a Tag
                        // throws, the catch logs it, and out_Computer keeps what was found before
                        // that node.
                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag.GetType() == typeof(Schnittstelle))
                        {
                            Schnittstelle s_Schnittstelle = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag as Schnittstelle;

                            // Matching is by interface name only. If two computers have interfaces
                            // with the same name, the later computer in tree order is returned.
                            if (s_Schnittstelle != null && s_Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                                out_Computer = this.Nodes[_i16_ComputerNummer].Tag as Computer;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode ermittelt den zugehörigen Computer zu einem angegebenen Schaltmodul.
        /// </summary>
        /// <param name="in_SchaltModul">Schaltmodul</param>
        /// <param name="out_Computer">Computer</param>
        public void ZugehörigenComputerErmitteln(SchaltModul in_SchaltModul, out Computer out_Computer)
        {
            out_Computer = null;

            try
            {
                for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                {
                    for (short _i16_SchnittstellenNummer = 0; _i16_SchnittstellenNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_SchnittstellenNummer++)
                    {
                        // Switch-module nodes are searched only as direct children of exact
                        // Schnittstelle nodes, matched on SerienNummer. The first match inside an
                        // interface ends the scan of that interface.
                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag.GetType() == typeof(Schnittstelle))
                        {
                            for (short _i16_SchaltModulNummer = 0; _i16_SchaltModulNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes.Count; _i16_SchaltModulNummer++)
                            {
                                if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_SchaltModulNummer].Tag.GetType() == typeof(SchaltModul))
                                {
                                    SchaltModul  _sm_SchaltModul = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_SchaltModulNummer].Tag as SchaltModul;

                                    if(_sm_SchaltModul != null && _sm_SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                                    {
                                        out_Computer = this.Nodes[_i16_ComputerNummer].Tag as Computer;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode ermittelt den zugehörigen Computer zu einem angegebenen Kanal.
        /// </summary>
        /// <param name="in_Kanal">Kanal</param>
        /// <param name="out_Computer">Computer</param>
        public void ZugehörigenComputerErmitteln(Kanal in_Kanal, out Computer out_Computer)
        {
            out_Computer = null;

            try
            {
                for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                {
                    for (short _i16_SchnittstellenNummer = 0; _i16_SchnittstellenNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_SchnittstellenNummer++)
                    {
                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag.GetType() == typeof(Schnittstelle))
                        {
                            for (short _i16_ModulNummer = 0; _i16_ModulNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes.Count; _i16_ModulNummer++)
                            {
                                if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Tag.GetType() == typeof(Modul))
                                {
                                    for (short _i16_KanalNummer = 0; _i16_KanalNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes.Count; _i16_KanalNummer++)
                                    {
                                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag != null &&
                                            this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag.GetType() == typeof(Kanal))
                                        {
                                            Kanal k_Kanal = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag as Kanal;
                                            // Serial number plus channel number identify the
                                            // channel. The Tag null check at this level skips a
                                            // channel node without a Tag. A Tag-less interface or
                                            // module node still throws at the GetType calls above.
                                            if (k_Kanal != null && k_Kanal.SerienNummer == in_Kanal.SerienNummer && k_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                            {
                                                out_Computer = this.Nodes[_i16_ComputerNummer].Tag as Computer;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Die Methode ermittelt den zugehörigen Computer su einem angegebenen  virtuellen Kanal.
        /// </summary>
        /// <param name="in_VirtuellerKanal">Virtuelle Kanal</param>
        /// <param name="out_Computer">Computer</param>
        public void ZugehörigenComputerErmitteln(VirtuellerKanal in_VirtuellerKanal, out Computer out_Computer)
        {
            out_Computer = null;

            try
            {
                for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                {
                    for (short _i16_VirtuellerKanalNummer = 0; _i16_VirtuellerKanalNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_VirtuellerKanalNummer++)
                    {
                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_VirtuellerKanalNummer].Tag.GetType() == typeof(VirtuellerKanal))
                        {
                            VirtuellerKanal vk_VirtuellerKanal = this.Nodes[_i16_ComputerNummer].Nodes[_i16_VirtuellerKanalNummer].Tag as VirtuellerKanal;
                            // Virtual channels sit directly under computers, so only two levels
                            // are searched and the GUID decides. A child node without a Tag throws
                            // at the GetType call above.
                            if (vk_VirtuellerKanal.GUID == in_VirtuellerKanal.GUID)
                            {
                                out_Computer = this.Nodes[_i16_ComputerNummer].Tag as Computer;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        public bool KanalEinstellungenÄndern(Kanal in_Kanal)
        {
            // Returns true when at least one matching channel node was found and updated. Returns
            // false when none matched or when an exception was logged.
            bool _b_Erfolg = false;
            MethodInvoker mi_BNSKanalEinstellungenÄndern = null;
            bool _b_BaumStrukturNeuZeichnen = false;
            
            try
            {
  
                // The search for the matching channel runs on the calling thread. Only the redraw
                // decision below is marshalled to the UI thread.
                for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                {
                    for (short _i16_SchnittstellenNummer = 0; _i16_SchnittstellenNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_SchnittstellenNummer++)
                    {
                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag.GetType() == typeof(Schnittstelle))
                        {
                            for (short _i16_ModulNummer = 0; _i16_ModulNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes.Count; _i16_ModulNummer++)
                            {
                                if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Tag != null &&
                                    this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Tag.GetType() == typeof(Modul))
                                {
                                    for (short _i16_KanalNummer = 0; _i16_KanalNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes.Count; _i16_KanalNummer++)
                                    {
                                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag != null &&
                                            this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag.GetType() == typeof(Kanal))
                                        {
                                            TreeNode tnKanal = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer];
                                            if (tnKanal != null)
                                            {
                                                Kanal k_Kanal = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag as Kanal;
                                                // A channel is identified by serial number plus
                                                // channel number. The first match updates the
                                                // channel object stored in the Tag in place.
                                                if (k_Kanal != null && k_Kanal.SerienNummer == in_Kanal.SerienNummer && k_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                                {
                                                    // KanalEinstellungenÄndern is called on the object
                                                    // already in the Tag, with in_Kanal as the source.
                                                    // The Tag is then assigned that same object again,
                                                    // so this method never puts in_Kanal itself into the
                                                    // tree.
                                                    k_Kanal.KanalEinstellungenÄndern(in_Kanal);

                                                    tnKanal.Tag = k_Kanal;

                                                    // A redraw is only requested when the measurement
                                                    // error code or the status code changed. Other
                                                    // setting changes keep the current painting.
                                                    if (k_Kanal.FehlerCodeGeändert(WerteTypen.WerteTyp.Messwert) == true 
                                                        || k_Kanal.StatusCodeHatSichGeändert == true)
                                                    {
                                                        // Es muss dann der BaumstrukturNeu gezeichnet werden.
                                                        _b_BaumStrukturNeuZeichnen = true;
                                                    }

                                                    _b_Erfolg = true;
                                                    // This break leaves only the channel loop. The
                                                    // module, interface and computer loops keep
                                                    // scanning, so another node with the same serial
                                                    // number and channel number elsewhere is updated
                                                    // too.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The redraw delegate is only dispatched while the control is alive. During
                // teardown, the method just returns the search result.
                if (!IsDisposed && !Disposing)
                {
                    if (mi_BNSKanalEinstellungenÄndern == null)
                    {
                        mi_BNSKanalEinstellungenÄndern = new MethodInvoker(() =>
                            {
                                // Reads the captured local that the search loop set before the
                                // delegate was created.
                                if (_b_BaumStrukturNeuZeichnen == true)
                                {
                                    // Es muss dann der BaumstrukturNeu gezeichnet werden.
                                    _b_BaumStrukturNeuZeichnen = false;
                                    BaumstrukturNeuZeichnen();
                                }
                            });
                    }

                    // From a worker thread, the redraw is posted and the method returns without
                    // waiting. _b_Erfolg already holds its final value at this point.
                    if (this.InvokeRequired)
                    {
                        BeginInvoke(mi_BNSKanalEinstellungenÄndern);
                    }
                    else
                    {
                        mi_BNSKanalEinstellungenÄndern();
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                _b_Erfolg = false;
            }

            return _b_Erfolg;
        }


        /// <summary>
        /// Die Methode übernimmt im Thread-Pool die geänderten Kanaldaten in die Baumstruktur.
        /// </summary>
        /// <param name="oThreadContext">Kanal und Zeitpunkt der Änderung</param>
        private void ThreadPoolCallbackKanalDatenÄndern(Object oThreadContext)
        {
            // The casts rely on the object[] layout built in KanalDatenÄndern, with the channel at
            // index 0 and the DateTime at index 1. This unpacking is not inside the try blocks
            // below.
            object[] param = (object[])oThreadContext;
            Kanal inkanal = (Kanal)param[0];
            DateTime zeitpunkt = (DateTime)param[1];

            MethodInvoker mi_BNSKanalDatenÄndern = new MethodInvoker(() =>
                {
                    try
                    {
                        for (short _i16_ComputerNummer = 0; _i16_ComputerNummer < this.Nodes.Count; _i16_ComputerNummer++)
                        {
                            for (short _i16_SchnittstellenNummer = 0; _i16_SchnittstellenNummer < this.Nodes[_i16_ComputerNummer].Nodes.Count; _i16_SchnittstellenNummer++)
                            {
                                if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Tag.GetType() == typeof(Schnittstelle))
                                {
                                    for (short _i16_ModulNummer = 0; _i16_ModulNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes.Count; _i16_ModulNummer++)
                                    {
                                        if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Tag != null &&
                                            this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Tag.GetType() == typeof(Modul))
                                        {
                                            for (short _i16_KanalNummer = 0; _i16_KanalNummer < this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes.Count; _i16_KanalNummer++)
                                            {
                                                // Unlike the module level, the channel Tag is not
                                                // null-checked here. A channel node without a Tag
                                                // throws, and the outer catch ends the walk for this
                                                // update.
                                                if (this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag.GetType() == typeof(Kanal))
                                                {
                                                    Kanal k_Kanal = this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag as Kanal;
                                                    if (k_Kanal != null && k_Kanal.SerienNummer == inkanal.SerienNummer && k_Kanal.KanalNummer == inkanal.KanalNummer)
                                                    {
                                                        try
                                                        {
                                                            // The Tag object is updated from the incoming
                                                            // channel. The incoming object is not stored in the
                                                            // Tag itself.
                                                            k_Kanal.KanalDatenÄndern(inkanal);
                                                            this.Nodes[_i16_ComputerNummer].Nodes[_i16_SchnittstellenNummer].Nodes[_i16_ModulNummer].Nodes[_i16_KanalNummer].Tag = k_Kanal;

                                                            // This break, too, leaves only the channel loop.
                                                            // Matching nodes under other modules or computers
                                                            // are updated as well.
                                                            break;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    }
                }
                );

            // The update is only applied while the control is Visible; otherwise it is dropped.
            // Invoke is synchronous, so the pool thread waits until the UI thread has finished the
            // tree walk.
            try
            {
                // Visible is checked before marshalling. For a hidden control the update is
                // skipped entirely, and the Tag objects keep their old data.
                if (Visible)
                {
                    if (InvokeRequired)
                    {
                        Invoke(mi_BNSKanalDatenÄndern);
                    }
                    else
                    {
                        mi_BNSKanalDatenÄndern();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions during teardown, such as Invoke on a disposed control, are dropped
                // without a report.
                if (!IsDisposed && !Disposing)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }
        }
        /// <summary>
        /// The return value is always false. The real update is queued on the thread pool and runs
        /// later.
        /// </summary>
        public bool KanalDatenÄndern(Kanal in_Kanal, DateTime in_ZeitpunktDerÄnderung)
        {
            bool _b_Erfolg = false;

            // Each call queues its own work item. The pool may run items in any order and in
            // parallel, and each item then waits in Invoke for its turn on the UI thread, so two
            // updates for one channel can be applied out of order.
            if (!IsDisposed && !Disposing)
            {
                // The channel and the timestamp are passed as an object[] and unpacked in
                // ThreadPoolCallbackKanalDatenÄndern in the same order.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadPoolCallbackKanalDatenÄndern), new object[] { in_Kanal, in_ZeitpunktDerÄnderung });
            }

            return _b_Erfolg;
        }

        

        private void tv_BaumStruktur_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
        }
        private void tv_BaumStruktur_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // On a left or right click, only Kanal, Schnittstelle and Computer nodes become
                // selected. Clicking any other type leaves the selection unchanged.
                if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
                {
                    // GetNodeAt takes client coordinates. A click where there is no node returns
                    // null and changes nothing.
                    TreeNode tnSelektierterKnoten = this.GetNodeAt(e.X, e.Y);
                    if (tnSelektierterKnoten != null)
                    {
                        try
                        {
                            bool _b_Select = false;
                            if (tnSelektierterKnoten.Tag != null)
                            {
                                Type _Typ = tnSelektierterKnoten.Tag.GetType();
                                if (_Typ == typeof(Kanal))
                                {
                                    _b_Select = true;
                                }
                                else if (_Typ == typeof(Modul))
                                {
                                    _b_Select = false;
                                }
                                else if (_Typ == typeof(Schnittstelle))
                                {
                                    _b_Select = true;
                                }
                                else if (_Typ == typeof(Computer))
                                {
                                    _b_Select = true;
                                }
                                else if (_Typ == typeof(SchaltModul))
                                {
                                    _b_Select = false;
                                }
                                else if (_Typ == typeof(VirtuellerKanal))
                                {
                                    _b_Select = false;
                                }
                                else if (_Typ == typeof(Knoten))
                                {
                                    _b_Select = false;
                                }
                                else
                                {
                                    _b_Select = false;
                                }
                            }

                            if (_b_Select)
                            {
                                // Once the mouse button is released, GetNodeStates reports this
                                // node as selected, because OnMouseUp clears
                                // priv_GewählterTreeNode.
                                this.SelectedNode = tnSelektierterKnoten;
                            }
                        }
                        catch (Exception ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Walks up from the selected node to its Computer, then raises the module or channel
        /// double-click event asynchronously with that computer's MAC and IP.
        /// </summary>
        private void uc_BaumStruktur_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The selected node decides which event is raised, not the node under the cursor.
                TreeNode tnSelektierterKnoten = this.SelectedNode;
                if (tnSelektierterKnoten != null)
                {
                    try
                    {
                        Computer co_Computer = null;

                        if (tnSelektierterKnoten.Tag != null)
                        {
                            TreeNode tnKnoten = tnSelektierterKnoten;

                            // Walks up the parents to the nearest node whose Tag is a Computer. It
                            // stops at a root that has no Computer Tag.
                            while (tnKnoten != null)
                            {
                                if (tnKnoten.Tag != null && tnKnoten.Tag.GetType() == typeof(Computer))
                                {
                                    co_Computer = tnKnoten.Tag as Computer;
                                    string mac = co_Computer.MACAdresse;
                                    break;
                                }
                                else if (tnKnoten.Parent != null && tnKnoten.Parent.GetType() == typeof(TreeNode))
                                {
                                    tnKnoten = tnKnoten.Parent;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Only exact Modul and Kanal Tags raise a double-click event. Every
                            // other type does nothing.
                            if (tnSelektierterKnoten.Tag.GetType() == typeof(Modul))
                            {
                                Modul m_Modul = tnSelektierterKnoten.Tag as Modul;

                                if (evh_ModulDoppelGeklickt != null)
                                {
                                    // Delegate BeginInvoke runs the handler asynchronously on a
                                    // pool thread, so subscribers must marshal to the UI
                                    // themselves. With no Computer ancestor, co_Computer is null
                                    // and the resulting exception is logged.
                                    evh_ModulDoppelGeklickt.BeginInvoke(this, new ModulAngeklicktEventArgs(m_Modul, co_Computer.MACAdresse, co_Computer.IPAdresse), null, null);
                                }
                            }
                            else if (tnSelektierterKnoten.Tag.GetType() == typeof(Kanal))
                            {
                                Kanal k_Kanal = tnSelektierterKnoten.Tag as Kanal;

                                if (evh_KanalDoppelGeklickt != null)
                                {
                                    evh_KanalDoppelGeklickt.BeginInvoke(this, new KanalAngeklicktEventArgs(k_Kanal, co_Computer.MACAdresse, co_Computer.IPAdresse), null, null);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Turns a right-button release over a node into one of the typed click events, using the
        /// Computer found above the node for MAC and IP.
        /// </summary>
        private void tv_BaumStruktur_MouseUp(object sender, MouseEventArgs e)
        {
            
            try
            {
                // Only a right-button release raises the events below. A left-button release does
                // nothing here.
                if (e.Button == MouseButtons.Right)
                {
                    TreeNode tnSelektierterKnoten = this.GetNodeAt(e.X, e.Y);
                    if (tnSelektierterKnoten != null)
                    {
                        try
                        {
                            Computer _computer = null;

                            if (tnSelektierterKnoten.Tag != null)
                            {
                                TreeNode tnKnoten = tnSelektierterKnoten;

                                // The walk starts at the clicked node itself and climbs through
                                // Parent. When no Computer is found, _computer stays null, and
                                // building the event arguments below throws, which the inner catch
                                // logs.
                                while (tnKnoten != null)
                                {
                                    if (tnKnoten.Tag != null && tnKnoten.Tag.GetType() == typeof(Computer))
                                    {
                                        _computer = tnKnoten.Tag as Computer;
                                        string mac = _computer.MACAdresse;
                                        break;
                                    }
                                    else if (tnKnoten.Parent != null && tnKnoten.Parent.GetType() == typeof(TreeNode))
                                    {
                                        tnKnoten = tnKnoten.Parent;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                // For a Computer node, the walk above has already found this same
                                // Tag, so this assignment gives the same object.
                                if (tnSelektierterKnoten.Tag.GetType() == typeof(Computer))
                                {
                                    _computer = tnSelektierterKnoten.Tag as Computer;

                                    if (evh_ComputerAngeklickt != null)
                                    {
                                        evh_ComputerAngeklickt.BeginInvoke(this, new ComputerAngeklicktEventArgs(_computer, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(Schnittstelle))
                                {
                                    Schnittstelle s_Schnittstelle = tnSelektierterKnoten.Tag as Schnittstelle;

                                    // The interface event is only raised when the interface node
                                    // has a parent with a Tag.
                                    if (evh_SchnittstelleAngeklickt != null && tnSelektierterKnoten.Parent != null && tnSelektierterKnoten.Parent.Tag != null)
                                    {
                                        evh_SchnittstelleAngeklickt.BeginInvoke(this, new SchnittstelleAngeklicktEventArgs(s_Schnittstelle, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(Knoten))
                                {
                                    Knoten k_Knoten = tnSelektierterKnoten.Tag as Knoten;

                                    if (evh_KnotenAngeklickt != null)
                                    {
                                        evh_KnotenAngeklickt.BeginInvoke(this, new KnotenAngeklicktEventArgs(k_Knoten, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(Modul))
                                {
                                    Modul m_Modul = tnSelektierterKnoten.Tag as Modul;

                                    if (evh_ModulAngeklickt != null)
                                    {
                                        evh_ModulAngeklickt.BeginInvoke(this, new ModulAngeklicktEventArgs(m_Modul, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(Kanal))
                                {
                                    Kanal k_Kanal = tnSelektierterKnoten.Tag as Kanal;

                                    if (evh_KanalAngeklickt != null)
                                    {
                                        evh_KanalAngeklickt.BeginInvoke(this, new KanalAngeklicktEventArgs(k_Kanal, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(SchaltModul))
                                {
                                    SchaltModul sm_SchaltModul = tnSelektierterKnoten.Tag as SchaltModul;

                                    if (evh_SchaltModulAngeklickt != null)
                                    {
                                        evh_SchaltModulAngeklickt.BeginInvoke(this, new SchaltModulAngeklicktEventArgs(sm_SchaltModul, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(SchaltModul.SchaltAusgang))
                                {
                                    // SchaltModul.SchaltAusgang is a nested type. Its nodes are
                                    // matched by exact type, like every other branch here.
                                    SchaltModul.SchaltAusgang sm_SchaltAusgang = tnSelektierterKnoten.Tag as SchaltModul.SchaltAusgang;

                                    if (evh_SchaltAusgangAngeklickt != null)
                                    {
                                        evh_SchaltAusgangAngeklickt.BeginInvoke(this, new SchaltAusgangAngeklicktEventArgs(sm_SchaltAusgang, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                                else if (tnSelektierterKnoten.Tag.GetType() == typeof(VirtuellerKanal))
                                {
                                    VirtuellerKanal vk_VirtuellerKanal = tnSelektierterKnoten.Tag as VirtuellerKanal;

                                    if (evh_VirtuellenKanalAngeklickt != null)
                                    {
                                        evh_VirtuellenKanalAngeklickt.BeginInvoke(this, new VirtuellenKanalAngeklicktEventArgs(vk_VirtuellerKanal, _computer.MACAdresse, _computer.IPAdresse), null, null);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void tv_BaumStruktur_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
     
      
        /// <summary>
        /// Starts a Move drag for channel and virtual-channel nodes, after raising the drag event
        /// with the MAC and IP of the node's computer.
        /// </summary>
        private void tv_BaumStruktur_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drag & Drop
            try
            {
                // The MAC stays empty and the IP stays null when no Computer ancestor is found.
                // The drag event receives them as they are.
                String _str_MACAdresse = "";
                System.Net.IPAddress _ip_IPAdresse = null ;

                if (e.Item.GetType() == typeof(TreeNode))
                {
                    TreeNode _tnSender = e.Item as TreeNode;
                    // Stored so that GetNodeStates suppresses the selection highlight during the
                    // drag. OnMouseUp sets it back to null.
                    priv_GewählterTreeNode = _tnSender;

                    if (_tnSender.Tag != null)
                    {
                        TreeNode tnKnoten = _tnSender;

                        while (tnKnoten != null)
                        {
                            if (tnKnoten.Tag != null && tnKnoten.Tag.GetType() == typeof(Computer))
                            {
                                Computer _computer = tnKnoten.Tag as Computer;
                                _str_MACAdresse = _computer.MACAdresse;
                                _ip_IPAdresse = _computer.IPAdresse;
                                break;
                            }
                            else if (tnKnoten.Parent != null && tnKnoten.Parent.GetType() == typeof(TreeNode))
                            {
                                tnKnoten = tnKnoten.Parent;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }


                    // This type check is outside the Tag null test above, so dragging a node
                    // without a Tag throws and is logged. Only Kanal and VirtuellerKanal nodes
                    // start a drag.
                    if (_tnSender.Tag.GetType() == typeof(Kanal))
                    {
                        Kanal _k_KanalAusZelle = _tnSender.Tag as Kanal ;

                        if (evh_ObjektPerDragAndDropBewegtEventHandler != null)
                        {
                            // The event is raised synchronously before DoDragDrop, which blocks
                            // until the drag ends. Both get the channel object, not the TreeNode.
                            evh_ObjektPerDragAndDropBewegtEventHandler.Invoke(this, new ObjektPerDragAndDropBewegtEventArgs(_k_KanalAusZelle, _str_MACAdresse, _ip_IPAdresse));
                        }

                        // Drag & Drop Funktion
                        // Der DoDragDrop Parameter gibt die Daten KanalAusZelle weiter 
                        DoDragDrop(_k_KanalAusZelle, DragDropEffects.Move);
                    }
                    else if (_tnSender.Tag.GetType() == typeof(VirtuellerKanal ))
                    {
                        VirtuellerKanal _vk_VirtuellerKanalAusZelle = _tnSender.Tag as VirtuellerKanal;

                        if (evh_ObjektPerDragAndDropBewegtEventHandler != null)
                        {
                            evh_ObjektPerDragAndDropBewegtEventHandler.Invoke(this, new ObjektPerDragAndDropBewegtEventArgs(_vk_VirtuellerKanalAusZelle, _str_MACAdresse, _ip_IPAdresse));
                        }

                        // Drag & Drop Funktion
                        // Der DoDragDrop Parameter gibt die Daten Virtueller Kanal aus Zelle weiter
                        DoDragDrop(_vk_VirtuellerKanalAusZelle , DragDropEffects.Move);
                    }
                }

            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void tv_BaumStruktur_DragDrop(object sender, DragEventArgs e)
        {
            
            try
            {
                TreeNode tnTreeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // The drop only sets the effect to Move. This handler changes no node.
                e.Effect = DragDropEffects.Move;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void tv_BaumStruktur_DragEnter(object sender, DragEventArgs e)
        {

        }
        private void tv_BaumStruktur_DragLeave(object sender, EventArgs e)
        {
           
        }
        private void tv_BaumStruktur_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Every position over the control is reported as a Move target, whatever data is
                // being dragged.
                e.Effect = DragDropEffects.Move;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void tv_BaumStruktur_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }



        private void uc_BaumStruktur_Enter(object sender, EventArgs e)
        {
            try
            {
                if (this != null)
                {
                    this.Focus();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void uc_BaumStruktur_GotFocus(object sender, EventArgs e)
        {
            try
            {
                if (this != null)
                {
                    this.Focus();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
             try
             {
                 // When this flag ends false, base.OnKeyDown is skipped, and KeyDown subscribers
                 // of this control do not receive the key. With no selected node, or a selected
                 // node without a Tag, the base call always happens.
                 bool _b_BaseOnKeyDown = true;

                 if (this.SelectedNode != null && this.SelectedNode.Tag != null)
                 {
                     Type _Typ = this.SelectedNode.Tag.GetType();
                     if (_Typ == typeof(Kanal))
                     {
                         // keine Aktion möglich
                     }
                     else if (_Typ == typeof(Modul))
                     {
                         // keine Aktion möglich
                     }
                     else if (_Typ == typeof(Schnittstelle))
                     {
                         Schnittstelle s_Schnittstelle = this.SelectedNode.Tag as Schnittstelle;
                         if (s_Schnittstelle != null)
                         {
                             Computer co_Computer = null;
                             // This is the same upward search as in the mouse handlers. It starts
                             // at the selected interface node itself.
                             TreeNode tnKnoten = this.SelectedNode;

                             while (tnKnoten != null)
                             {
                                 if (tnKnoten.Tag != null && tnKnoten.Tag.GetType() == typeof(Computer))
                                 {
                                     co_Computer = tnKnoten.Tag as Computer;
                                     break;
                                 }
                                 else if (tnKnoten.Parent != null && tnKnoten.Parent.GetType() == typeof(TreeNode))
                                 {
                                     tnKnoten = tnKnoten.Parent;
                                 }
                                 else
                                 {
                                     break;
                                 }
                             }

                             // Backspace on an interface node that has a Computer ancestor raises
                             // the delete event and suppresses the default key handling.
                             if (e.KeyCode == Keys.Back && co_Computer != null)
                             {
                                 _b_BaseOnKeyDown = false;

                                 if (evh_SchnittstelleLöschen != null)
                                 {
                                     evh_SchnittstelleLöschen.BeginInvoke(this, new SchnittstelleLöschenEventArgs(s_Schnittstelle, co_Computer.MACAdresse, co_Computer.IPAdresse), null, null);
                                 }
                             }
                         }
                     }
                     else if (_Typ == typeof(Computer))
                     {
                         // keine Aktion möglich
                     }
                     else if (_Typ == typeof(SchaltModul))
                     {
                         // keine Aktion möglich
                     }
                     else if (_Typ == typeof(VirtuellerKanal))
                     {
                         // keine Aktion möglich
                     }
                     else if (_Typ == typeof(Knoten))
                     {
                         // keine Aktion möglich
                     }
                     else
                     {
                         // Keys pressed on nodes with an unrecognised Tag type are also withheld
                         // from the base TreeView.
                         _b_BaseOnKeyDown = false;
                         // keine Aktion möglich
                     }
                 }

                 if (_b_BaseOnKeyDown)
                 {
                     base.OnKeyDown(e);
                 }
             }
             catch (Exception ex)
             {
                 FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
             }
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            try
            {
                // Background painting is left to the TreeView. With AllPaintingInWmPaint set, it
                // runs as part of the WM_PAINT cycle that then calls OnPaint.
                base.OnPaintBackground(pevent);
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

     
        /// <summary>
        /// Set to true in the constructor and by every timer tick.
        /// </summary>
        Boolean priv_b_SymbolBlinkenLassen;
        /// <summary>
        /// The tick detaches its own handler and stops the timer. It therefore fires at most once
        /// until the next OnPaint re-attaches the handler and restarts it.
        /// </summary>
        private void priv_tmr_AlarmeBlinkenLassen_Tick(object sender, EventArgs e)
        {
            // Removing with a new delegate instance works because delegate equality compares
            // target and method.
            priv_tmr_AlarmeBlinkenLassen.Tick -= new System.EventHandler(priv_tmr_AlarmeBlinkenLassen_Tick);
            priv_tmr_AlarmeBlinkenLassen.Stop();

            try
            {
                priv_b_SymbolBlinkenLassen = true;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void BaumstrukturNeuZeichnen()
        {
            MethodInvoker mi_BNSNeuZeichnen = null;

            try
            {
                // Merges redraw requests. Only one Invalidate is queued until OnPaint clears
                // _b_EsWirdNeuGezeichnet in its finally block.
                if (this.Visible == true && !_b_EsWirdNeuGezeichnet)
                {
                    // The flag is set before the posting checks below. If those checks skip
                    // BeginInvoke, the flag stays set and further requests are ignored until some
                    // OnPaint clears it.
                    _b_EsWirdNeuGezeichnet = true;

                    if (this != null && this.Visible == true)
                    {
                        if (mi_BNSNeuZeichnen == null)
                        {
                            mi_BNSNeuZeichnen = new MethodInvoker(() => 
                                {
                                    this.Invalidate();
                                }
                                    );
                        }

                        if (this != null && this.Visible)
                        {
                            // BeginInvoke is used even on the UI thread, so Invalidate runs after
                            // the current message. It needs a created window handle, and the
                            // Disposing check skips it during teardown.
                            if (!IsDisposed && !Disposing) BeginInvoke(mi_BNSNeuZeichnen);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// True from the moment BaumstrukturNeuZeichnen posts an Invalidate until the finally block
        /// of the next OnPaint. SchnittstellenStatusÄndern clears it to force a fresh request.
        /// </summary>
        Boolean _b_EsWirdNeuGezeichnet;
        /// <summary>
        /// Set only while OnPaint runs its node loop.
        /// </summary>
        private Boolean priv_b_AmZeichnen;
        /// <summary>
        /// Set by OnMouseDown and tv_BaumStruktur_ItemDrag, cleared by OnMouseUp, and read by
        /// GetNodeStates.
        /// </summary>
        private TreeNode priv_GewählterTreeNode;
        /// <summary>
        /// Every visible row is drawn by DrawCustomNode here. Node Text, ToolTipText and the
        /// interface progress bars therefore change as a side effect of painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Sets bicubic interpolation on the shared Graphics before any node is drawn.
                // DrawCustomNode sets it again for each node.
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic; 


                // Re-entry guard. DrawCustomNode changes node Text and ToolTipText and can call
                // Update(), which may raise a nested paint. While the flag is set, that nested
                // OnPaint skips the node loop and only runs the finally block.
                if (!priv_b_AmZeichnen)
                {
                    priv_b_AmZeichnen = true;
                    try
                    {
                        if (this.Nodes.Count > 0)
                        {
                            int _i32_KotenHeight = this.Nodes[0].Bounds.Height;
                            // Walks the client area one row at a time, using the height of the
                            // first root node, and takes whichever node sits at x = 0 on each row.
                            // This assumes every row has the same height. Example: with a client
                            // height of 492 and an ItemHeight of 32, it probes y = 0, 32, …, 480,
                            // which is 16 rows.
                            for (int y = 0; y <= this.ClientRectangle.Height; y += _i32_KotenHeight)
                            {
                                TreeNode _tn_Node = this.GetNodeAt(0, y);
                                if (_tn_Node != null)
                                {
                                    // The state comes from GetNodeStates instead of the native
                                    // node state, so the selection highlight follows that method's
                                    // mouse-button rule.
                                    DrawTreeNodeEventArgs e_b = new DrawTreeNodeEventArgs(e.Graphics, _tn_Node, _tn_Node.Bounds, GetNodeStates(_tn_Node));
                                    DrawCustomNode(ref e_b);
                                }
                                else
                                {
                                    // Rows with no node get a transparent fill. With UserPaint and
                                    // AllPaintingInWmPaint set, nothing else paints these rows.
                                    e.Graphics.FillRectangle(Brushes.Transparent, 0, y, ClientRectangle.Width, _i32_KotenHeight);
                                }
                            }
                        }
                        else
                        {
                            // An empty tree gets a transparent fill over the whole client area.
                            e.Graphics.FillRectangle(Brushes.Transparent, this.ClientRectangle);
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    }
                    finally
                    {
                        priv_b_AmZeichnen = false; 
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            finally
            {
                // This runs on every paint, including a nested one that skipped drawing. It clears
                // the redraw flag so BaumstrukturNeuZeichnen can queue another Invalidate, then
                // re-attaches the tick handler and restarts the 5000 ms timer.
                _b_EsWirdNeuGezeichnet = false;

                priv_tmr_AlarmeBlinkenLassen.Tick += new EventHandler(priv_tmr_AlarmeBlinkenLassen_Tick);
                priv_tmr_AlarmeBlinkenLassen.Interval = 5000;
                priv_tmr_AlarmeBlinkenLassen.Start();
            }
        }
        /// <summary>
        /// Works out the row text, tooltip, icon and alarm flags from the Tag and writes text and
        /// tooltip back into the node. It then draws the selection box, the text, the icon, at most
        /// one overlay and the recording mark.
        /// </summary>
        private void DrawCustomNode(ref DrawTreeNodeEventArgs e)
        {
            try
            {
                // ItemHeight is read through the node's TreeView, which is this control for every
                // node that OnPaint passes in.
                int _i32_ItemHeight = e.Node.TreeView.ItemHeight ;
                string _str_ToolTip = "";
                string _str_Beschreibung = "";
                Image _i_Symbol = null;

                bool _b_KrititscherAlarm = false;
                bool _b_Alarm = false;
                bool _b_AufzeichnungGewählt = false;
                bool _b_AufzeichnungLäuft = false;

                // Linien werden verwendet, wenn die TreeView Funktion eingstellt ist
                if (e != null && e.Node != null && e.Node.IsVisible == true)
                {
                    // Errors while drawing lines and plus/minus glyphs are swallowed without a
                    // report, so the text and icon below are still drawn.
                    try
                    {
                        e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                        if (e.Node.TreeView.ShowRootLines == true)
                        {
                            // Zeichne die Linie ab der 2 Ebene
                            if ((e.Node.IsVisible == true))
                            {
                                // The upward line is skipped for the node whose Name equals the
                                // first root node's Name. Nodes that share that Name are also
                                // skipped.
                                if (e.Node.TreeView.Nodes[0].Name != e.Node.Name)
                                {
                                    // Line nach oben zeichnen
                                    e.Graphics.DrawLine(new Pen(Brushes.Black), e.Node.Bounds.X - _i32_ItemHeight / 2, e.Node.Bounds.Y, e.Node.Bounds.X - _i32_ItemHeight / 2, e.Node.Bounds.Y + _i32_ItemHeight / 2);
                                }
                            }

                            // Linie nach unten zeichnen
                            if ((e.Node.NextNode != null) && e.Node.NextNode.IsVisible == true)
                            {
                                // Example with ItemHeight 32 and a node at X 64: the vertical line
                                // runs at x = 48, from the middle of this row to the middle of the
                                // next visible sibling's row.
                                e.Graphics.DrawLine(new Pen(Brushes.Black), e.Node.Bounds.X - _i32_ItemHeight / 2, e.Node.Bounds.Y + _i32_ItemHeight / 2, e.Node.NextNode.Bounds.X - _i32_ItemHeight / 2, e.Node.NextNode.Bounds.Y + _i32_ItemHeight / 2);
                            }
                        }

                        if (e.Node.TreeView.ShowLines == true)
                        {
                            // Zeichne die Linie ab der 2 Ebene
                            // Line nach rechts zeichnen

                            if ((e.Node.IsVisible == true))
                            {
                                if (e.Node.TreeView.Nodes[0].Name != e.Node.Name)
                                {
                                    // A horizontal stub at mid-row runs from that vertical line to
                                    // the node's left edge. It is 16 pixels long when ItemHeight
                                    // is 32.
                                    e.Graphics.DrawLine(new Pen(Brushes.Black), e.Node.Bounds.X - _i32_ItemHeight / 2, e.Node.Bounds.Y + _i32_ItemHeight / 2, e.Node.Bounds.X, e.Node.Bounds.Y + _i32_ItemHeight/2);
                                }
                            }
                        }

                        if (e.Node.TreeView.ShowPlusMinus == true)
                        {
                            // Zeichne die Plus und Minus Symbole
                            if ((e.Node.IsVisible == true) && (e.Node.Nodes.Count > 0))
                            {
                                // The glyph image is chosen by IsExpanded and scaled to 9 × 9
                                // through BildSkalieren on every paint.
                                Image _i_SmallImage;
                                if (e.Node.IsExpanded == false)
                                {
                                    // Wenn der Ast als ganzes eingeklappt ist, dann soll er sich aufklappen lassen!
                                    _i_SmallImage = Lokalisierung.Lokalisierung.BildSkalieren(Lokalisierung.Lokalisierung.Images.PlusFürTreeView, new Size(9, 9));
                                }
                                else
                                {
                                    // Wenn der Ast wieder aufgeklappt ist, dann soll er sich zuklappen lassen!
                                    _i_SmallImage = Lokalisierung.Lokalisierung.BildSkalieren(Lokalisierung.Lokalisierung.Images.MinusFürTreeView, new Size(9, 9));
                                }

                                // Symbol an der Stelle löschen und neu ZEichnen
                                e.Graphics.FillRectangle(Brushes.White, new Rectangle(e.Bounds.Left - e.Node.Bounds.Height + _i_SmallImage.Height, e.Bounds.Top + e.Node.Bounds.Height / 2 - _i_SmallImage.Height / 2, _i_SmallImage.Width, _i_SmallImage.Height));
                                // The plus/minus image is fixed at 9 × 9 and placed one node
                                // height to the left of the bounds, plus the image height. A white
                                // fill is painted first to cover the native glyph.
                                e.Graphics.DrawImageUnscaledAndClipped(_i_SmallImage, new Rectangle(e.Bounds.Left - e.Node.Bounds.Height + _i_SmallImage.Height, e.Bounds.Top + e.Node.Bounds.Height / 2 - _i_SmallImage.Height / 2, _i_SmallImage.Width, _i_SmallImage.Height));
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The text drawn by default is the node text. The branches below replace it
                    // per type and write it back to Node.Text further down.
                    _str_Beschreibung = e.Node.Text;

                    // Text and tooltip are built according to the Tag type. A failure here is
                    // logged, and the row is still drawn with the text gathered so far.
                    try
                    {
                        if (e.Node.Tag != null)
                        {
                            Type _Typ_e_NodeKnotentyp = e.Node.Tag.GetType();
                            if (_Typ_e_NodeKnotentyp != null)
                            {
                                if (_Typ_e_NodeKnotentyp == typeof(Computer))
                                {
                                    Computer _c_Computer = e.Node.Tag as Computer;
                                    if (_c_Computer != null)
                                    {
                                        // "Label Name" und "Text" anzeigen
                                        _str_ToolTip = ToolTipTextGenerieren(_c_Computer);
                                        // The computer row shows MAC and IP on two lines. On the
                                        // first paint this replaces the IP-only text set by
                                        // ComputerHinzufügen.
                                        _str_Beschreibung = Lokalisierung.Properties.Resources.Labels_MACAdresse + ": " + _c_Computer.MACAdresse + "\r\n" +
                                            Lokalisierung.Properties.Resources.Labels_IPAdresse + ": " + _c_Computer.IPAdresse.ToString();

                                        // An error outranks a status, so a computer with both gets
                                        // only the critical flag. Interfaces and modules below
                                        // follow the same rule.
                                        if (_c_Computer.IstEinFehlerVorhanden == true)
                                        {
                                            _b_KrititscherAlarm = true;
                                        }
                                        else if (_c_Computer.IstEinStatusVorhanden == true)
                                        {
                                            _b_Alarm = true;
                                        }

                                        _i_Symbol = Lokalisierung.Lokalisierung.Images.Computer;
                                    }
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(Schnittstelle))
                                {
                                    Schnittstelle _s_Schnittstelle = e.Node.Tag as Schnittstelle;
                                    if (_s_Schnittstelle != null)
                                    {
                                        if (_s_Schnittstelle.IstEinFehlerVorhanden == true)
                                        {
                                            _b_KrititscherAlarm = true;
                                        }
                                        else if (_s_Schnittstelle.IstEinStatusVorhanden == true)
                                        {
                                            _b_Alarm = true;
                                        }

                                        _str_ToolTip = ToolTipTextGenerieren(_s_Schnittstelle);
                                        // The row text of an interface is its full tooltip text.
                                        // For AufzeichnungStartet, the recording line is appended
                                        // once more below it.
                                        _str_Beschreibung = _str_ToolTip;

                                        // Each interface has at most one progress bar, found by
                                        // the name "_ProgressBar" plus the interface name among
                                        // the child controls.
                                        Control[] _ctrl_Gefunden = this.Controls.Find("_ProgressBar" + _s_Schnittstelle.SchnittstellenName, true);
                                        // Controls.Find with true also searches nested controls.
                                        // Only the first match is used.
                                        Control pb_Alarm = (_ctrl_Gefunden != null && _ctrl_Gefunden.Length > 0) ? _ctrl_Gefunden[0] : null;

                                        // The bar is created on the first paint in the
                                        // Initialisiert or Gestartet state and repositioned on
                                        // later paints. It is removed in every other state, so
                                        // leaving the search state makes it disappear on the next
                                        // paint.
                                        switch (_s_Schnittstelle.SchnittstellenStatus)
                                        {
                                            case Schnittstelle.Status.Initialisiert:
                                            case Schnittstelle.Status.Gestartet:
                                                if (pb_Alarm != null)
                                                {
                                                    pb_Alarm.Left = e.Bounds.Left + ItemHeight;
                                                    pb_Alarm.Top = e.Bounds.Top - 2;
                                                    // Example: with a width of 269 and an ItemHeight of
                                                    // 32, the bar is 269 − 128 = 141 pixels wide and
                                                    // starts one ItemHeight to the right of the row's
                                                    // left edge.
                                                    pb_Alarm.Width = this.Width - ItemHeight * 4;

                                                    this.Update();
                                                }
                                                else
                                                {
                                                    // Es soll eine Progresbar kommen.
                                                    ProgressBar pb = new ProgressBar();
                                                    // The bar is added before its properties are set. It
                                                    // starts one ItemHeight right of the row's left
                                                    // bound, sits 2 pixels above the row and is 16
                                                    // pixels high.
                                                    this.Controls.Add(pb);
                                                    pb.Style = ProgressBarStyle.Marquee;
                                                    pb.Height = 16;
                                                    pb.Width = this.Width - ItemHeight * 4;
                                                    pb.Left = e.Bounds.Left + ItemHeight;
                                                    pb.Top = e.Bounds.Top - 2;
                                                    // Controls.Find looks for this Name on later paints.
                                                    // Interfaces with equal names on different computers
                                                    // therefore share one bar.
                                                    pb.Name = "_ProgressBar" + _s_Schnittstelle.SchnittstellenName;

                                                    this.Update();
                                                }
                                                break;
                                            case Schnittstelle.Status.AufzeichnungStartet:
                                                _str_Beschreibung += "\r\n" + Lokalisierung.Properties.Resources.Labels_AufzeichnungLäuft;

                                                if (pb_Alarm != null)
                                                {
                                                    this.Controls.Remove(pb_Alarm);

                                                    this.Update();
                                                }
                                                break;
                                            default:
                                                if (pb_Alarm != null)
                                                {
                                                    this.Controls.Remove(pb_Alarm);

                                                    this.Update();
                                                }
                                                break;
                                        }

                                        _i_Symbol = Lokalisierung.Lokalisierung.Images.Beschreibung.Schnittstelle;
                                    }
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(Knoten))
                                {
                                    Knoten _k_Knoten = e.Node.Tag as Knoten;
                                    if (_k_Knoten != null)
                                    {
                                        _str_ToolTip = ToolTipTextGenerieren(_k_Knoten);
                                        // Knoten rows get text and a tooltip, but no icon and no
                                        // alarm flag.
                                        _str_Beschreibung = _k_Knoten.GeräteType;
                                    }
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(Modul))
                                {
                                    Modul _m_Modul = e.Node.Tag as Modul;
                                    if (_m_Modul != null)
                                    {
                                        _str_ToolTip = ToolTipTextGenerieren(_m_Modul);
                                        _str_Beschreibung = _m_Modul.GeräteType;

                                        if (_m_Modul.IstEinFehlerVorhanden == true)
                                        {
                                            _b_KrititscherAlarm = true;
                                        }
                                        else if (_m_Modul.IstEinStatusVorhanden == true)
                                        {
                                            _b_Alarm = true;
                                        }

                                        // The icon is chosen from the serial number's Value
                                        // through IconVonModulTyp.
                                        _i_Symbol = Lokalisierung.Lokalisierung.Images.IconVonModulTyp(_m_Modul.SerienNummer.Value);
                                    }
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(Kanal))
                                {
                                    Kanal _k_Kanal = e.Node.Tag as Kanal;
                                    if (_k_Kanal != null)
                                    {
                                        // Wenn der Kanal an ist, soll der Alarm- bzw. Fehlerstatus angezeigt werden
                                       
                                        // Wenn der Kanal aus ist, passiert nichts!
                                        if (_k_Kanal.VerwendeKanalInAufzeichnung == true)
                                        {
                                            // This flag draws the fixed recording mark in the
                                            // indent for every channel used in recording, whether
                                            // or not it has an alarm.
                                            _b_AufzeichnungGewählt = true;

                                            // Alarm icons for a channel are only considered when
                                            // the channel is used in recording.
                                            long _i64_KanalFehlerCode = _k_Kanal.FehlerCode(WerteTypen.WerteTyp.Messwert);

                                            if (_i64_KanalFehlerCode != 0)
                                            {
                                                // A nonzero code that is not one of the five listed
                                                // values sets the critical alarm. The listed values
                                                // produce no alarm icon in this branch.
                                                if (_i64_KanalFehlerCode != 1101
                                                   && _i64_KanalFehlerCode != 1001
                                                   && _i64_KanalFehlerCode != 1000
                                                   && _i64_KanalFehlerCode != 1100
                                                   && _i64_KanalFehlerCode != 2001 ) // Alle Alarme außer "KeinAlarm" und "MesswertBereich"
                                                {
                                                    _b_KrititscherAlarm = true;
                                                }
                                            }
                                            else
                                            {
                                                // The status code is only checked when the error
                                                // code is zero. A non-null, nonzero status gives a
                                                // warning instead of a critical alarm.
                                                if (_k_Kanal.StatusCode != null && _k_Kanal.StatusCode != 0)
                                                {
                                                    _b_Alarm = true;
                                                }
                                            }
                                        }

                                        // "Label Name" und "Text" anzeigen
                                        _str_ToolTip = ToolTipTextGenerieren(_k_Kanal);

                                        // The icon for an unknown unit is the default. It is
                                        // replaced by the unit icon when a unit is set, or by the
                                        // error symbol when there is no unit and the scaling error
                                        // code is neither 0 nor 38.
                                        _i_Symbol = Lokalisierung.Lokalisierung.Einheiten.Icon(Lokalisierung.Lokalisierung.Einheiten._enum.unbekannt);

                                        if (_k_Kanal.AnzeigeEinheit != null)
                                        {
                                            _i_Symbol = Lokalisierung.Lokalisierung.Einheiten.Icon((Lokalisierung.Lokalisierung.Einheiten._enum)(long)_k_Kanal.AnzeigeEinheit);
                                        }
                                        else
                                        {
                                            // Falls keine Einheit gefunden wird und ein Fehler vorhanden ist, wird das Fehlersymbol benutzt
                                            if (_k_Kanal.FehlerCode(WerteTypen.WerteTyp.Skalierung) != 0
                                                && _k_Kanal.FehlerCode(WerteTypen.WerteTyp.Skalierung) != (long)Lokalisierung.Lokalisierung.FehlerMeldungen._enum.FunktionWirdNichtUnterstützt)
                                            {
                                                _i_Symbol = Lokalisierung.Lokalisierung.Images.Beschreibung.Fehler;
                                            }
                                        }


                                        // Channel rows show the serial-number label with
                                        // Identifikation, then BeschreibungName on a second line.
                                        // The longer description stays in the tooltip.
                                        _str_Beschreibung = Lokalisierung.Properties.Resources.Labels_SerienNummer + ": " + _k_Kanal.Identifikation + "\r\n" + _k_Kanal.BeschreibungName;
                                    } 
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(SchaltModul))
                                {
                                    SchaltModul _sm_SchaltModul = e.Node.Tag as SchaltModul;

                                    if (_sm_SchaltModul != null)
                                    {
                                        if (_sm_SchaltModul.SchaltAusgänge != null)
                                        {
                                            int i = _sm_SchaltModul.SchaltAusgänge.Count;
                                        }

                                        _str_ToolTip = ToolTipTextGenerieren(_sm_SchaltModul);
                                        // Switch-module rows follow the channel layout: the
                                        // serial-number label with Identifikation, then
                                        // BeschreibungName on a second line.
                                        _str_Beschreibung = Lokalisierung.Properties.Resources.Labels_SerienNummer + ": " + _sm_SchaltModul.Identifikation + "\r\n" + _sm_SchaltModul.BeschreibungName;

                                        _i_Symbol = Lokalisierung.Lokalisierung.Images.Module.Schaltmodul;
                                    }
                                }
                                else if (_Typ_e_NodeKnotentyp == typeof(VirtuellerKanal))
                                {
                                    // keine Aktion
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    }
                }

                // The tooltip is only written when a non-empty text was built and it differs from
                // the current one. Rows such as virtual channels therefore keep their current
                // tooltip.
                if (_str_ToolTip != null && _str_ToolTip != "" && e.Node.ToolTipText != _str_ToolTip)
                {
                    e.Node.ToolTipText = _str_ToolTip;
                }

                // Writing Text only when it differs avoids triggering another layout and paint on
                // every draw.
                if (e.Node.Text != _str_Beschreibung)
                {
                    e.Node.Text = _str_Beschreibung;
                }

                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // Example with an ItemHeight of 32: the text starts 31 + 2 = 33 pixels right of
                // the row's left edge, and icons are scaled to 25 × 25.
                int _i32_UmrandungWertKorrektur = ItemHeight - 1;
                int _i32_SchriftgrößeWertKorrektur = ItemHeight - 7;
                // The measured text size sets the width and height of the selection box drawn
                // below.
                SizeF _sizeEintragsText = e.Graphics.MeasureString(_str_Beschreibung, Font);

                // Eintragsname markieren wenn der Knoten ausgewählt wird.
                if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected)
                {
                    // Nur bei einer Änderung setzen: jedes Setzen zeichnet den Knoten neu (unter Mono endlos).
                    if (e.Node.BackColor != Color.Blue) e.Node.BackColor = Color.Blue;

                    // The highlight starts 8 pixels left of one ItemHeight into the row and is 16
                    // pixels wider and 2 pixels taller than the measured text.
                    float x = e.Bounds.X - 8 + _i32_ItemHeight;
                    float y = e.Bounds.Y;
                    float iWidth = _sizeEintragsText.Width + 16;
                    float iHeight = _sizeEintragsText.Height + 2;
                    // Example: bounds X 40, ItemHeight 32 and text measured 80 × 18 give x = 64
                    // and a box of 96 × 20. The box is filled at (66, y + 2) with size 94 × 18.
                    e.Graphics.FillRectangle(Brushes.Blue, x + 2, y + 2, iWidth - 2, iHeight - 2);
                    // Selected text is drawn in WhiteSmoke over the box, at the same position as
                    // unselected text.
                    e.Graphics.DrawString(_str_Beschreibung, Font, Brushes.WhiteSmoke, e.Bounds.Left + _i32_UmrandungWertKorrektur + 2, e.Bounds.Top + 2);
                }
                else
                {
                    e.Graphics.DrawString(_str_Beschreibung, Font, Brushes.Black, e.Bounds.Left + _i32_UmrandungWertKorrektur + 2, e.Bounds.Top + 2);
                }

                // Symbol auf die Zeilengröße skalieren und zeichnen
                if (_i_Symbol != null)
                {
                    // The icon fills an (ItemHeight − 7) square at the row's left bound. The text
                    // starts at ItemHeight + 1, just to the right of it.
                    e.Graphics.DrawImageUnscaledAndClipped(Lokalisierung.Lokalisierung.BildSkalieren(_i_Symbol, new Size(_i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur)), new Rectangle(e.Bounds.Left, e.Bounds.Top, _i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur));
                }


                // Only one overlay is drawn: the critical alarm wins over the warning, and the
                // warning wins over the recording-running overlay. Alarm overlays are shifted half
                // an icon to the right of the symbol.
                if (_b_KrititscherAlarm == true)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(
                        Lokalisierung.Lokalisierung.BildSkalieren(
                            Lokalisierung.Lokalisierung.Images.Meldung.Kritisch,
                            new Size(_i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur)), 
                        new Rectangle(e.Bounds.Left + _i32_SchriftgrößeWertKorrektur / 2, e.Bounds.Top, _i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur));
                }
                else if (_b_Alarm == true)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(
                        Lokalisierung.Lokalisierung.BildSkalieren(
                            Lokalisierung.Lokalisierung.Images.Meldung.Warnung,
                            new Size(_i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur)), 
                        new Rectangle(e.Bounds.Left + _i32_SchriftgrößeWertKorrektur / 2, e.Bounds.Top, _i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur));
                }
                else if (_b_AufzeichnungLäuft == true)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(
                        Lokalisierung.Lokalisierung.BildSkalieren(
                            Lokalisierung.Lokalisierung.Images.Meldung.AufzeichnungLäuft, 
                            new Size(_i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur)), 
                        new Rectangle(e.Bounds.Left, e.Bounds.Top, _i32_SchriftgrößeWertKorrektur, _i32_SchriftgrößeWertKorrektur));
                }

                // "AufzeichnungGewählt" steht links außerhalb das ItemHeight.
                if (_b_AufzeichnungGewählt == true)
                {
                    // A fixed 20 × 20 mark is drawn 15 pixels left of the row bounds, in the
                    // indent area. It does not depend on ItemHeight.
                    e.Graphics.DrawImageUnscaledAndClipped(
                        Lokalisierung.Lokalisierung.BildSkalieren(
                            Lokalisierung.Lokalisierung.Images.Meldung.AufzeichnungGewählt, 
                            new Size(20, 20)), 
                        new Rectangle(e.Bounds.Left - 15, e.Bounds.Top+5, 20, 20));
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDown(e);

                // Remembers the node under the cursor while a button is held; GetNodeStates uses
                // it to suppress the selection highlight.
                priv_GewählterTreeNode = GetNodeAt(e.X, e.Y);
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);

                // Clearing it lets GetNodeStates report the selection again on the next paint.
                priv_GewählterTreeNode = null;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Builds the state passed to DrawCustomNode, which only tests the Selected bit.
        /// </summary>
        private TreeNodeStates GetNodeStates(TreeNode node)
        {
            try
            {
                // Only Focused and Selected are ever reported. Hot, checked and grayed states are
                // not produced here.
                TreeNodeStates state = 0;

                // While a mouse button is held down, between OnMouseDown and OnMouseUp, no node is
                // reported as selected, so the custom drawing shows no highlight.
                if (priv_GewählterTreeNode == null && node.IsSelected == true)
                    state = TreeNodeStates.Focused | TreeNodeStates.Selected;

                return state;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            // Reached only after a logged exception. Default has no Selected bit, so the node is
            // drawn unselected.
            return TreeNodeStates.Default; 
        }
    }
}
