using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Gemeinsam
{
    /// <summary>
    /// Bedienung der Fenster in den Tests
    /// </summary>
    internal static class Oberfläche
    {
        /// <summary>Lässt die Fenster arbeiten (Zeitgeber, Ereignisse), bis die Bedingung gilt, höchstens in_i32_ms; gilt sie dann?</summary>
        public static bool Gilt(Func<bool> in_Bedingung, int in_i32_ms)
        {
            DateTime dt_Ende = DateTime.Now.AddMilliseconds(in_i32_ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
                Application.DoEvents();
            }
            while (!in_Bedingung() && DateTime.Now < dt_Ende);
            return in_Bedingung();
        }

        /// <summary>Wie Gilt, aber der Test scheitert, wenn die Bedingung nicht gilt.</summary>
        public static void Warten(Func<bool> in_Bedingung, int in_i32_ms)
        {
            Assert.True(Gilt(in_Bedingung, in_i32_ms), "Bedingung nicht erfüllt nach " + in_i32_ms + " ms");
        }

        /// <summary>
        /// Titel und Text einer Meldung als "Titel|Text" (Monos MessageBox zeichnet ihren Text selbst,
        /// statt ihn in ein Steuerelement zu legen)
        /// </summary>
        public static string MeldungsText(Form in_Meldung)
        {
            FieldInfo Text = in_Meldung.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return in_Meldung.Text + "|" + (Text != null ? Text.GetValue(in_Meldung) : null);
        }
    }
}
