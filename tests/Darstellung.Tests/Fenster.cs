using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Gemeinsam;
using GUIKurvenDarstellungShared;
using iGUIDarstellungShared;
using static KanalBeschreibung.KanalBeschreibung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Das Darstellungsfenster (010) auf Kanälen mit dem PostgreSQL-Plugin, bedient wie von einem
    /// Benutzer: Darstellung in der Auswahl wählen, Kanal in der Darstellung wählen, Werte ablesen.
    /// </summary>
    public sealed class Fenster : IDisposable
    {
        public readonly f_GUIDarstellungShared Form;

        public Fenster(PostgreSQL.PostgreSQL db, params Kanal[] in_Kanäle)
        {
            Form = new f_GUIDarstellungShared(new ArrayList(in_Kanäle), db);
            Form.Show();
            Warten(() => Form.Visible);
        }

        /// <summary>Die Namen, die die Auswahl der Darstellungen anbietet.</summary>
        public string[] Darstellungen
        {
            get { return Finden<ComboBox>("cb_GUIPlugin").Items.Cast<DictionaryEntry>().Select(e => (string)e.Value).ToArray(); }
        }

        /// <summary>Wählt eine Darstellung, nachdem das Fenster schon angezeigt ist.</summary>
        public void Wählen(string in_str_Darstellung)
        {
            Finden<ComboBox>("cb_GUIPlugin").SelectedIndex = Array.IndexOf(Darstellungen, in_str_Darstellung);
            Warten(() => true);
        }

        /// <summary>Wählt in der Kanalauswahl der Darstellung (GrossAnzeige, Tacho) den Eintrag in_i32_Index.</summary>
        public void KanalWählen(int in_i32_Index)
        {
            Finden<ComboBox>("cb_GeräteAuswahl").SelectedIndex = in_i32_Index;
        }

        public T Finden<T>(string in_str_Name) where T : Control
        {
            return (T)Form.Controls.Find(in_str_Name, true).First();
        }

        public string Text(string in_str_Label)
        {
            return Finden<Label>(in_str_Label).Text;
        }

        public AquaControls.AquaGauge Tacho
        {
            get { return Finden<AquaControls.AquaGauge>("aquaGauge1"); }
        }

        public DataGridView Tabelle
        {
            get { return Finden<DataGridView>("dgv_WerteTabelle"); }
        }

        public string Zelle(int in_i32_Zeile, string in_str_Spalte)
        {
            return Tabelle.Rows.Count > in_i32_Zeile ? Convert.ToString(Tabelle.Rows[in_i32_Zeile].Cells[in_str_Spalte].Value) : null;
        }

        /// <summary>Ist die Zeile rot gemalt? Liest die Farbe am Rand ihrer Einheit-Zelle aus dem Bild der Tabelle.</summary>
        public bool IstRot(int in_i32_Zeile)
        {
            DataGridView dgv = Tabelle;
            dgv.ClearSelection();
            using (Bitmap Bild = new Bitmap(dgv.Width, dgv.Height))
            {
                dgv.DrawToBitmap(Bild, new Rectangle(Point.Empty, dgv.Size));
                Rectangle Zelle = dgv.GetCellDisplayRectangle(dgv.Columns["Einheit"].Index, in_i32_Zeile, false);
                return Bild.GetPixel(Zelle.Left + 2, Zelle.Top + Zelle.Height / 2).ToArgb() == Color.Red.ToArgb();
            }
        }

        /// <summary>
        /// Rechtsklick auf das Instrument öffnet seine Eigenschaften (f_Eigenschaften); in_Ändern
        /// stellt darin Anzeigebereich und Alarm ein, dann wird der Dialog mit der Schaltfläche bestätigt.
        /// </summary>
        public void EigenschaftenÄndern(Action<uc_MinMaxAnzeige, uc_MinMaxAlarm> in_Ändern)
        {
            using (System.Windows.Forms.Timer Zeitgeber = new System.Windows.Forms.Timer { Interval = 200 })
            {
                Zeitgeber.Tick += delegate
                {
                    Form Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Name == "f_Eigenschaften" && d.Visible);
                    if (Dialog != null)
                    {
                        Zeitgeber.Stop();
                        in_Ändern((uc_MinMaxAnzeige)Dialog.Controls.Find("uc_MinMaxAnzeige", true)[0], (uc_MinMaxAlarm)Dialog.Controls.Find("uc_MinMaxAlarm", true)[0]);
                        ((Button)Dialog.Controls.Find("button1", true)[0]).PerformClick();
                    }
                };
                Zeitgeber.Start();
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Tacho, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0) });
            }
        }

        /// <summary>Lässt das Fenster arbeiten (Zeitgeber, Ereignisse), bis die Bedingung gilt, höchstens in_i32_ms.</summary>
        public static void Warten(Func<bool> in_Bedingung, int in_i32_ms = 15000)
        {
            Oberfläche.Warten(in_Bedingung, in_i32_ms);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
