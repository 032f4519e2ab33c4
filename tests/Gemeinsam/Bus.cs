using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Gemeinsam
{
    /// <summary>
    /// Sieht am Bus-Stellvertreter nach, was ein Plug-in dort eingestellt hat: über denselben Lader wie
    /// das Plug-in (seine Klasse EASYBus_Kommunikation), im selben Prozess wie das Plug-in
    /// </summary>
    internal static class Bus
    {
        public const short AnzeigewertLesen = 0, AlarmMinLesen = 22, AlarmMaxLesen = 23;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short EBOpenCom(short in_i16_Port, short in_i16_Baud, short in_i16_Pegelwandler);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short EBTransmit(short in_i16_Adresse, short in_i16_Code, ref short Priorität, ref double Fliess, ref int Ganz);

        /// <summary>
        /// Fragt eine Adresse des Busses an COM1 ab (Anzeigewert: bei einem Schaltmodul die Bitmaske der Ausgänge)
        /// </summary>
        public static double Lesen(Assembly in_Plugin, short in_i16_Pegelwandler, short in_i16_Adresse, short in_i16_Code)
        {
            Type Lader = in_Plugin.GetType(in_Plugin.GetName().Name + ".EASYBus_Kommunikation", true);
            Func<string, object[], object> Aufruf = (name, werte) => Lader.GetMethod(name).Invoke(null, werte);
            IntPtr h = (IntPtr)Aufruf("LoadLibrary", new object[] { "EASYB32E.DLL" });
            var Öffnen = Marshal.GetDelegateForFunctionPointer<EBOpenCom>((IntPtr)Aufruf("GetProcAddress", new object[] { h, "EBOpenCom" }));
            var Senden = Marshal.GetDelegateForFunctionPointer<EBTransmit>((IntPtr)Aufruf("GetProcAddress", new object[] { h, "EBTransmit" }));
            short i16_Priorität = 0;
            double dbl_Wert = 0;
            int i32_Ganz = 0;
            Assert.Equal(0, Öffnen(1, 4800, in_i16_Pegelwandler));
            Assert.Equal(0, Senden(in_i16_Adresse, in_i16_Code, ref i16_Priorität, ref dbl_Wert, ref i32_Ganz));
            Aufruf("FreeLibrary", new object[] { h });
            return dbl_Wert;
        }
    }
}
