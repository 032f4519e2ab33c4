/*
 * Binds one channel object to four child controls for recording, measurement, display and alarm
 * settings and keeps the two in step. Assigning Kanal hands the same channel to every child, on
 * the control's own thread, and allows alarm editing only when the channel has display and alarm
 * limits with no error codes. Reading Kanal first copies the children's current values back into
 * the stored channel, so the getter changes the object it returns. Sprache pushes the shared
 * localisation culture down to all four children.
 */
using FehlerBerichtErstattung;
using KanalBeschreibung;
using Lokalisierung;
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    public partial class uc_KanalEinstellungsPanel : UserControl
    {
        #region Eigenschaften

        /// <summary>
        /// The Kanal setter recomputes the alarm child's flag from the channel data, so a value set
        /// here before assigning Kanal does not last.
        /// </summary>
        public bool AlarmEinstellungenErlauben
        {
            get { return this.uc_AlarmEinstellungen.AlarmÄnderungenErlaubt; }
            set { this.uc_AlarmEinstellungen.AlarmÄnderungenErlaubt = value; }
        }

        /// <summary>
        /// Unlike the alarm flag, the Kanal setter never changes this one; the designer starts it
        /// as false.
        /// </summary>
        public bool AnzeigeEinstellungenErlauben
        {
            get { return this.uc_AnzeigeInformation.AnzeigeÄnderungenErlaubt; }
            set { this.uc_AnzeigeInformation.AnzeigeÄnderungenErlaubt = value; }
        }

        public bool MessEinstellungenErlauben
        {
            get { return this.uc_MessInformation.MessÄnderungenErlaubt; }
            set { this.uc_MessInformation.MessÄnderungenErlaubt = value; }
        }

        /// <summary>
        /// Backing field for Kanal; null until a channel is assigned. The getter hands back this
        /// same instance after writing the children's values into it.
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;

        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            // Each write-back block runs only when that child holds a channel. The alarm, display
            // and measurement blocks also need editing to be allowed, so a read-only section
            // leaves the channel's values as they were.
            get
            {
                if (priv_Kanal != null)
                {
                    // One timestamp for the whole read, so every value written in this call
                    // carries the same UTC time.
                    DateTime datenAbrufZeitpunk = DateTime.Now.ToUniversalTime();

                    // Recording settings are copied whenever the child has a channel; no
                    // permission flag guards them.
                    if (this.uc_AufzeichnungsEinstellungen.Kanal != null)
                    {
                        this.priv_Kanal.VerwendeKanalInAufzeichnung = this.uc_AufzeichnungsEinstellungen.VerwendeKanalInAufzeichnug;
                        this.priv_Kanal.ZyklusZeit = this.uc_AufzeichnungsEinstellungen.ZyklusZeit;
                    }

                    if (this.uc_AlarmEinstellungen.Kanal != null && this.uc_AlarmEinstellungen.AlarmÄnderungenErlaubt)
                    {
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AlarmMax, datenAbrufZeitpunk, this.uc_AlarmEinstellungen.MaxAlarm, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AlarmMin, datenAbrufZeitpunk, this.uc_AlarmEinstellungen.MinAlarm, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AlarmVerzögerung, datenAbrufZeitpunk, this.uc_AlarmEinstellungen.AlarmVerzögerung, 0L, true);
                    }

                    if (this.uc_AnzeigeInformation.Kanal != null && this.uc_AnzeigeInformation.AnzeigeÄnderungenErlaubt)
                    {
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AnzeigeBereichMax, datenAbrufZeitpunk, this.uc_AnzeigeInformation.AnzeigeBereichMax, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AnzeigeBereichMin, datenAbrufZeitpunk, this.uc_AnzeigeInformation.AnzeigeBereichMin, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.AnzeigeEinheit, datenAbrufZeitpunk, this.uc_AnzeigeInformation.AnzeigeEinheit, 0L, true);
                    }

                    if (this.uc_MessInformation.Kanal != null && this.uc_MessInformation.MessÄnderungenErlaubt)
                    {
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.MessbereichMax, datenAbrufZeitpunk, this.uc_MessInformation.MessBereichMax, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.MessbereichMin, datenAbrufZeitpunk, this.uc_MessInformation.MessBereichMin, 0L, true);
                        this.priv_Kanal.WertSetzen(WerteTypen.WerteTyp.MessbereichEinheit, datenAbrufZeitpunk, this.uc_MessInformation.MessEinheit, 0L, true);
                    }
                }

                return this.priv_Kanal;
            }
            set
            {
                // Only the scheduling is guarded here. When the work goes through BeginInvoke, an
                // exception inside the delegate is raised later on the UI thread, outside this
                // catch.
                try
                {
                    MethodInvoker method;
                    method = () =>
                    {
                        // The field is set inside the delegate, so after a BeginInvoke a getter
                        // called straight after the setter may still see the previous channel.
                        priv_Kanal = value;

                        this.uc_AlarmEinstellungen.Kanal = value;
                        bool alarmhasSufficeInformation = false;
                        // All eight checks must pass. Example: a channel with both alarm limits
                        // but no display maximum gives false, so the alarm child is read-only and
                        // the getter skips writing alarm values back.
                        if (  this.priv_Kanal != null
                            && this.priv_Kanal.AnzeigeBereichMaxWert.HasValue
                            && this.priv_Kanal.AnzeigeBereichMinWert.HasValue
                            && this.priv_Kanal.AlarmMaxWert.HasValue
                            && this.priv_Kanal.AlarmMinWert.HasValue
                            && this.priv_Kanal.FehlerCode(WerteTypen.WerteTyp.AlarmMax) == 0
                            && this.priv_Kanal.FehlerCode(WerteTypen.WerteTyp.AlarmMin) == 0
                            && this.priv_Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeBereichMax) == 0
                            && this.priv_Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeBereichMin) == 0
                            )
                        {
                            alarmhasSufficeInformation = true;
                        }
                        // The alarm child gets the channel before this flag is set, and this
                        // overrides any value given through AlarmEinstellungenErlauben.
                        this.uc_AlarmEinstellungen.AlarmÄnderungenErlaubt = alarmhasSufficeInformation;

                        this.uc_AnzeigeInformation.Kanal = value;
                        this.uc_MessInformation.Kanal = value;
                        this.uc_AufzeichnungsEinstellungen.Kanal = value;
                    };

                    // Child controls may only be touched on the thread that created them, so calls
                    // from other threads are queued with BeginInvoke and return before the update
                    // runs.
                    if (InvokeRequired)
                    {
                        this.BeginInvoke((Delegate)method);
                    }
                    else
                    {
                        method();
                    }
                }
                catch (Exception fehler)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), fehler);
                }
            }
        }



        /// <summary>
        /// The setter ignores the assigned value; children re-read Sprache, which always returns
        /// the culture held in Lokalisierung, so that culture must be changed before this is set.
        /// </summary>
        public CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set { this.UpdateUI(); }
        }

        #endregion Eigenschaften

        #region Lokalisierungsfunktionen

        /// <summary>
        /// Same thread pattern as the Kanal setter: run directly on the UI thread, otherwise queue
        /// with BeginInvoke.
        /// </summary>
        void UpdateUI()
        {
            try
            {
                MethodInvoker method;
                method = () =>
                    {
                        this.uc_AlarmEinstellungen.Sprache = this.Sprache;
                        this.uc_AnzeigeInformation.Sprache = this.Sprache;
                        this.uc_AufzeichnungsEinstellungen.Sprache = this.Sprache;
                        this.uc_MessInformation.Sprache = this.Sprache;
                    };

                if (this.InvokeRequired)
                {
                    this.BeginInvoke((Delegate)method);
                }
                else
                {
                    method();
                }
            }
            catch (Exception fehler)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), fehler);
            }
        }

        #endregion Lokalisierungsfunktionen

        /// <summary>
        /// After InitializeComponent the three edit flags are false and no channel is bound until
        /// Kanal is assigned.
        /// </summary>
        public uc_KanalEinstellungsPanel()
        {
            InitializeComponent();
        }

        private void uc_AufzeichnungsEinstellungen_Load(object sender, EventArgs e)
        {

        }
    }
}
