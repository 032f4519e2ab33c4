using System;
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
        /// <summary>Lässt die Fenster arbeiten (Zeitgeber, Ereignisse), bis die Bedingung gilt, höchstens in_i32_ms.</summary>
        public static void Warten(Func<bool> in_Bedingung, int in_i32_ms)
        {
            DateTime dt_Ende = DateTime.Now.AddMilliseconds(in_i32_ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
                Application.DoEvents();
            }
            while (!in_Bedingung() && DateTime.Now < dt_Ende);
            Assert.True(in_Bedingung(), "Bedingung nicht erfüllt nach " + in_i32_ms + " ms");
        }
    }
}
