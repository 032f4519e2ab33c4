/*
 * Drives modules on a serial bus through a native library that is loaded at run time. Each of
 * three worker classes binds the exports it needs to stdcall delegates and calls them through
 * pinned pointers. One class only probes whether any module answers on a port, a second scans the
 * bus address blocks and hands out a Kanal for every channel it finds, and a third keeps a port
 * open and works through a queue of BefehlVonExtern commands, reporting each outcome as
 * EASYBusFunctionEventArgs through evh_EASYBusFunktionBeendet. Completion, found-channel and
 * command-result events go out through BeginInvoke, so their handlers run on pool threads, while
 * the status event of the connection class is invoked directly. The search classes free the
 * library at the end of each run; the connection class frees it when an interface error or an
 * exception closes the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using Lokalisierung;
using KommunikationShared;
using KanalBeschreibung;
using WerteTypen;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace PelmeLia
{
    /// <summary>
    /// Serves only as a container: the nested command, search, connection and event-argument types
    /// below hold all state, and the outer constructor does nothing.
    /// </summary>
    public class HintergrundProzesse
    {
        public HintergrundProzesse()
        {
        }


        /// <summary>
        /// One queued request for the connection worker: target address, channel number, serial
        /// number, bus function and an integer and a float operand. It has getters only, so a
        /// queued command cannot change after BefehlHinzufügen accepted it. The Serializable
        /// attribute matters because VergleicheObjektInhalte compares two commands by their
        /// binary-serialized bytes; without it that comparison throws and BefehlHinzufügen drops
        /// the command whenever the queue is not empty.
        /// </summary>
        [Serializable]
        public class BefehlVonExtern
        {
            /// <summary>
            /// Backing fields for the read-only properties below; all six are written once, in
            /// InitializeInstance, and never again.
            /// </summary>
            private EASYBus_Funktion priv_EASYBusFunktion;
            private double priv_dbl_FloatWert;
            private short priv_i16_Adresse;
            private short priv_i16_KanalNummer;
            private int priv_i32_IntegerValue;
            private decimal priv_dec_SerienNummer;

            /// <summary>
            /// Integer-operand form; the float operand is stored as 0.0. A call with an int literal
            /// binds here rather than to the double overload, so passing 5 gives IntegerValue 5 and
            /// FloatValue 0.0.
            /// </summary>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue)
            {
                this.InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, in_i32_IntegerValue, 0.0);
            }

            /// <summary>
            /// Float-operand form; the integer operand is stored as 0. Because only the field
            /// values reach the serialized bytes, a command built here with 2.0 compares equal to
            /// one built with the three-operand form using 0 and 2.0.
            /// </summary>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, double in_dbl_FloatValue)
            {
                this.InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, 0, in_dbl_FloatValue);
            }

            /// <summary>
            /// Carries both operands unchanged, for callers that need to pass an integer and a
            /// float together.
            /// </summary>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue, double in_dbl_FloatValue)
            {
                this.InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, in_i32_IntegerValue, in_dbl_FloatValue);
            }

            /// <summary>
            /// Shared by all three constructors so every field is set in one place; none of the
            /// assignments reads another field, so their order has no effect.
            /// </summary>
            private void InitializeInstance(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue, double in_dbl_FloatValue)
            {
                this.priv_i16_KanalNummer = in_i16_KanalNummer;
                this.priv_dbl_FloatWert = in_dbl_FloatValue;
                this.priv_i16_Adresse = in_i16_Adresse;
                this.priv_i32_IntegerValue = in_i32_IntegerValue;
                this.priv_dec_SerienNummer = in_dec_SerienNummer;
                this.priv_EASYBusFunktion = in_EASYBusFunktion;
            }

            /// <summary>
            /// Becomes the float sent to the module. For AnzeigewertSetzen only its sign matters to
            /// the worker: above 0.0 switches the channel bit on, 0.0 or below switches it off.
            /// </summary>
            public double FloatValue
            {
                get
                {
                    return this.priv_dbl_FloatWert;
                }
            }

            /// <summary>
            /// A negative value or 255 asks the worker to find the address by serial number; that
            /// search only runs when SerienNummer is non-zero, otherwise this value is used as
            /// given.
            /// </summary>
            public short Adresse
            {
                get
                {
                    return this.priv_i16_Adresse;
                }
            }
            
            /// <summary>
            /// Sent as the integer operand, except for AlarmVerzögerungSetzen, where the worker
            /// replaces it with FloatValue rounded to an int.
            /// </summary>
            public int IntegerValue
            {
                get
                {
                    return this.priv_i32_IntegerValue;
                }
            }

            /// <summary>
            /// Held as decimal but converted with Convert.ToInt32 by the worker, so it must fit an
            /// int. Zero means unknown: with a known address the worker then reads the serial from
            /// the module before sending the function.
            /// </summary>
            public decimal SerienNummer
            {
                get
                {
                    return this.priv_dec_SerienNummer;
                }
            }

            /// <summary>
            /// During an address search this is added to the found block address minus one; for
            /// AnzeigewertSetzen it is the bit index in the display value; a negative value makes
            /// the worker derive the channel from the module after the call.
            /// </summary>
            public short KanalNummer
            {
                get
                {
                    return this.priv_i16_KanalNummer;
                }
            }

            /// <summary>
            /// Chooses the worker's branch: AnzeigewertSetzen, SerienNummerLesen and
            /// AlarmVerzögerungSetzen each get special handling, and any other function is sent
            /// with the command's operands.
            /// </summary>
            public EASYBus_Funktion EASYBusFunktion
            {
                get
                {
                    return this.priv_EASYBusFunktion;
                }
            }
        }


		/// <summary>
		/// Probes one COM port for answering modules. A run loads the native library, opens the
		/// port at 4800 baud with the GRS_3000_3100_3105_3110 converter setting, broadcasts a reset
		/// and judges the reply code. Work happens on a BackgroundWorker; callers start it with
		/// ErmittleSchnittstellenEinstellungenSelbstständig and read Pegelwandler and
		/// SindModuleVorhanden once evh_SucheAbgeschlossen fires or IstDerProzessBeendet turns
		/// true. The library is loaded and freed within each run.
		/// </summary>
		public class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
        {
            /// <summary>
            /// These delegate types mirror exports of the native library.
            /// Marshal.GetDelegateForFunctionPointer does no signature checking, so the calling
            /// convention and parameter types here must match the exports exactly.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_CloseCom();

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);

            /// <summary>
            /// Priority, FloatValue and IntegerValue are passed as pointers, so the native call can
            /// read operands from them and write its answer back into the same memory.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);
            /// <summary>
            /// Module handle from LoadLibrary; IntPtr.Zero means nothing is loaded, which
            /// LadeDLLFunktionen needs on entry in order to load.
            /// </summary>
            private IntPtr priv_DLL_Handle;
            private EASYBus_OpenCom EBOpenCom;
            private EASYBus_CloseCom CloseCom;
            private EASYBus_Transmit EB_Transmit;
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;

            /// <summary>
            /// A fresh worker is built on every start by InitializeComponents, with the three
            /// handlers of this object attached to it.
            /// </summary>
            private BackgroundWorker bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln;
            /// <summary>
            /// ProcessRunning is set at the start of DoWork and cleared in RunWorkerCompleted;
            /// ProcessFinished does the reverse. Between the start call and the first line of
            /// DoWork both read false.
            /// </summary>
            private bool priv_b_ProcessFinished;
            private bool priv_b_ProcessRunning;
            /// <summary>
            /// Last native return code; negative values are errors, and -23 after the broadcast
            /// reset is what marks the bus as silent.
            /// </summary>
            private short priv_i16_ErrorCode;
            private short priv_i16_ComPort;
            private EASYBus_Pegelwandler priv_PegelWandler;
            private string priv_str_SchnittstellenBezeichnung;
            /// <summary>
            /// Operand fields that Transmit pins and hands to the native call, which writes its
            /// answer into them.
            /// </summary>
            private double priv_dbl_FloatValue;
            private short priv_i16_Priority;
            private int priv_i32_IntegerValue;
            private bool priv_b_ProzessAbrechen;
            private bool priv_b_ModuleVorhanden;

			/// -------------------------------------------------------------------
			/// <summary>
			/// Kommunikationsroutine: öffnet die Schnittstelle
			/// </summary>
			/// <param name="ComPortNummer">Comportnummer</param> 
			/// <param name="BaudRate">Baudrate</param>
			/// <param name="Pegelwandler">Der Verwendete Pegelwandler der an der seriellen Schnittstelle angeschlossen ist.</param>
			/// <returns>short: Erfolg des Befehls</returns>
			/// -------------------------------------------------------------------
            private short OpenCom(short ComPortNummer, short BaudRate, EASYBus_Pegelwandler Pegelwandler)
            {
                // The converter enum goes to the library as its numeric value via Convert.ToInt16.
                // EBOpenCom must already be bound; a null delegate throws NullReferenceException,
                // which DoWork turns into KonnteNichtErmitteltWerden.
                return this.EBOpenCom.Invoke(ComPortNummer, BaudRate, Convert.ToInt16(Pegelwandler));
            }

            /// -------------------------------------------------------------------
            /// <summary>
            /// Eine Funktion von EASYBus an das Modul "in_Adresse" senden und die Antwort, sofern vorhanden entgegen nehmen
            /// </summary>
            /// <param name="in_Adresse">an welche physikalische Adresse das Modul gesendet werden soll</param>
            /// <param name="in_TransmitCode">Halt ja, Funktion/Kommando halt.</param>
            /// <param name="ref_Priority">Priority liefert nach Rückkehr einen Wert, der etwas über den Systemstatus im Modul aussagt (siehe A0..Interface)</param>
            /// <param name="ref_FloatValue">Wird je nach Funktion gesetzt/abgefragt. Ein Messwert und alle Hilfswerte werden in diesem Parameter ausgetauscht.</param>
            /// <param name="ref_IntegerValue">Wird je nach Funktion gesetzt/abgefragt. Alle Integerwerte werden in diesem Parameter ausgetauscht.</param>
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                // Any exception, including a null EB_Transmit when the library is not bound, is
                // logged and turned into -100, so callers only ever see a code, never an
                // exception.
                try
                {
                    short rState;

                    // The three fixed statements pin the ref arguments, usually fields of this
                    // object, so the garbage collector cannot move them while the native code
                    // holds their addresses; the pointers are valid only inside the innermost
                    // block.
                    fixed (short* i16_Priority = &ref_Priority)
                    {
			            fixed (double* dbl_FloatValue = &ref_FloatValue)
			            {
				            fixed (int* i32_IntegerValue = &ref_IntegerValue)
				            {
					            // The function enum is narrowed to short with Convert.ToInt16
					            // because the native signature takes a short code.
					            rState = EB_Transmit.Invoke(
						            in_Adresse, 
						            Convert.ToInt16(in_TransmitCode), 
						            i16_Priority,
						            dbl_FloatValue,
						            i32_IntegerValue);
				            }
			            }
                    }

                    return rState;
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,typeof(EASYBus_Kommunikation),System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                // Reached only through the catch above.
                return (-100);
            }

            /// <summary>
            /// Loads the library and binds four exports in a fixed chain: EBOpenCom, EBCloseCom,
            /// EBTransmit, SetAdditionalDelay. Only when all four resolve does it return true; any
            /// missing export or exception falls through to the end and returns false. A handle
            /// that is already non-zero on entry also leads to false, which is why
            /// InitializeComponents unloads first.
            /// </summary>
            private bool LadeDLLFunktionen()
            {
                try
                {
                    if (priv_DLL_Handle == IntPtr.Zero)
                    {
                        // DLL laden
                        priv_DLL_Handle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL"); //laden der DLL

                        // *void EBOpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
                        IntPtr EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBOpenCom"); //Sucht die Funktion aus der DLL
                        // Each lookup is nested inside the success of the previous one, so the
                        // first missing export stops the chain and leaves the later delegates
                        // unbound.
                        if (EBOpenComAddress != IntPtr.Zero)
                        {        
                            this.EBOpenCom = (EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(
                                EBOpenComAddress,
                                typeof(EASYBus_OpenCom));


                            // *void EBCloseCom();
                            EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBCloseCom");
                            if (EBOpenComAddress != IntPtr.Zero)
                            {
                                this.CloseCom = (EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(
                                    EBOpenComAddress,
                                    typeof(EASYBus_CloseCom));


                                // *void EBTransmit(short Adresse, short Function, double* FloatValue, int* IntegerValue);
                                EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmit");
                                if (EBOpenComAddress != IntPtr.Zero)
                                {
                                    this.EB_Transmit = (EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(
                                        EBOpenComAddress,
                                        typeof(EASYBus_Transmit));

                                    EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "SetAdditionalDelay");
                                    if (EBOpenComAddress != IntPtr.Zero)
                                    {
                                        this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(
                                            EBOpenComAddress,
                                            typeof(EASYBus_SetAdditionalDelay));
                                        return (true);
                                    }
                                }                                
                            }
                        }
                    }
                }
                catch(Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                // Every failure path ends here; callers get false and must not use the delegates.
                priv_DLL_Handle = IntPtr.Zero;
                this.EntLadeDLLFunktionen();
                return (false);

            }

            /// <summary>
            /// Frees the library when a handle is held. Only when FreeLibrary reports success are
            /// the bound delegates and the handle cleared; on failure the last Win32 error is
            /// handed to Marshal.ThrowExceptionForHR and handle and delegates stay as they were.
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                try
                { 
                    bool freeSuccessful=false;

                    if (priv_DLL_Handle != IntPtr.Zero)
                    {
                        freeSuccessful = EASYBus_Kommunikation.FreeLibrary(priv_DLL_Handle);
                        
                        if (!freeSuccessful)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            this.EBOpenCom=null;
                            this.CloseCom=null;
                            this.EB_Transmit=null;
                            priv_DLL_Handle = IntPtr.Zero;

                        }
                    }
                }
                catch(Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }

            }

            /// <summary>
            /// Prepares a new run: new worker, both flags cleared, COM port -1, converter
            /// NichtInitialisiert, and any held library freed so that LadeDLLFunktionen starts from
            /// a zero handle.
            /// </summary>
            private void InitializeComponents()
            {
                this.InitializeBackgroundWorker();
			
                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                this.priv_i16_ComPort = -1;
                this.priv_b_ProzessAbrechen = false;
                this.priv_PegelWandler = EASYBus_Pegelwandler.NichtInitialisiert;
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Progress and cancellation are enabled on the worker; the ProgressChanged handler
            /// attached here has an empty body, so nothing reaches callers through it.
            /// </summary>
            private void InitializeBackgroundWorker()
            {
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln=new BackgroundWorker();
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.WorkerReportsProgress = true;
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.WorkerSupportsCancellation = true;
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.DoWork += new DoWorkEventHandler(this.DoWork);
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            }

            
            /// <summary>
            /// Runs after DoWork returns, on the starting thread's synchronization context if it
            /// had one. The flags change before the event, so a handler reading
            /// IstDerProzessBeendet already sees true. BeginInvoke runs the handler asynchronously
            /// on a pool thread, so it must not touch UI controls directly.
            /// </summary>
            private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                this.priv_b_ProcessRunning=false;
                this.priv_b_ProcessFinished=true;
                if (this.evh_SucheAbgeschlossen != null)
                {
                    this.evh_SucheAbgeschlossen.BeginInvoke(this, new EventArgs(), null, null);
                }
            }

            void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
            }


            public Boolean SucheAbbrechen
            {
                set
                {
                    this.priv_b_ProzessAbrechen=value;
                }
            }

            /// <summary>
            /// Runs on the worker thread. e.Result and Pegelwandler end as one of three values:
            /// GRS_3000_3100_3105_3110 when the port opened, KonnteNichtErmitteltWerden when
            /// opening or the reset failed, or NichtInitialisiert when the DLL could not be loaded.
            /// When no module answers the reset (-23), e.Result stays NichtInitialisiert and
            /// SindModuleVorhanden false.
            /// </summary>
            private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // The flags are set again on the worker thread, so LäuftDerProzessNoch turns true
                // only once the work has actually begun.
                this.priv_b_ProcessRunning=true;
                this.priv_b_ProcessFinished=false;
                // Both outputs start as NichtInitialisiert; that value remains when the library
                // cannot be bound or when no module answers the reset.
                this.priv_PegelWandler=EASYBus_Pegelwandler.NichtInitialisiert;
                e.Result=EASYBus_Pegelwandler.NichtInitialisiert;
                try
                {                     
                    // The library is bound for each run; if binding fails nothing else is tried,
                    // and the free at the end finds no handle.
                    if (this.LadeDLLFunktionen())
                    {
                        try
                        {
                            // The converter is fixed to GRS_3000_3100_3105_3110 before opening;
                            // this is the only converter setting this search tries, at a fixed
                            // 4800 baud.
                            this.priv_PegelWandler=EASYBus_Pegelwandler.GRS_3000_3100_3105_3110;
                            this.priv_i16_ErrorCode=this.OpenCom(this.priv_i16_ComPort, 4800, this.priv_PegelWandler);

                             //Damit PCs mit USB auf diese Verbindung gelangen wird hier 5000ms gewartet.
                            System.Threading.Thread.Sleep(5000);
                            // OpenCom returns a non-negative code when the port opened. The
                            // five-second sleep above runs before this check, so a failed open
                            // also costs five seconds.
                            if (this.priv_i16_ErrorCode >= 0)
                            {
                                try
                                {
                                    // Address 255 is the broadcast address, so every module on the
                                    // bus receives the reset. Its result decides below whether
                                    // modules answer.
                                    this.priv_i16_ErrorCode=this.Transmit(255,EASYBus_Funktion.Rücksetzen,ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                    //Alle Module in Auswertebereitschafft bringen.
                                    System.Threading.Thread.Sleep(750);
                                    this.priv_i32_IntegerValue=0; //Gehe vom Standard aus
                                    // Only -23 counts as a silent bus; any other code, even
                                    // another negative one, counts as modules present. Example: a
                                    // reset answer of 0 or of -21 both set SindModuleVorhanden
                                    // true and the result to GRS_3000_3100_3105_3110.
                                    if (this.priv_i16_ErrorCode != -23)
                                    {
                                        this.priv_b_ModuleVorhanden=true;
                                        e.Result=EASYBus_Pegelwandler.GRS_3000_3100_3105_3110;
                                        this.priv_PegelWandler=EASYBus_Pegelwandler.GRS_3000_3100_3105_3110;
                                    }
                                }
                                catch(Exception expException)
                                {              
                                    // An exception during the reset marks the result
                                    // KonnteNichtErmitteltWerden; the port is still closed below,
                                    // since the close follows this catch.
                                    e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                                    this.priv_PegelWandler=EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException,false);
                                }                     
                                // The additional delay is set back to 0 and the port closed; both
                                // calls run only on the path where OpenCom succeeded.
                                this.SetAdditionalDelay.Invoke(0);
                                this.CloseCom.Invoke();
                            }
                            else
                            {              
                                // A negative OpenCom code means the port did not open with this
                                // converter; it is reported as KonnteNichtErmitteltWerden and no
                                // close is attempted.
                                e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;   
                                this.priv_PegelWandler=EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                            }                     
                        }
                        catch(Exception expException)
                        {              
                            // Catches exceptions from the open step or from the delay and close
                            // calls, for example a delegate that is null.
                            e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;                 
                            this.priv_PegelWandler=EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException,false);
                        }
                    }
                }
                catch(Exception expException)
                {              
                    // Last-resort catch for the whole run: both outputs go back to
                    // NichtInitialisiert.
                    e.Result = EASYBus_Pegelwandler.NichtInitialisiert;                 
                    this.priv_PegelWandler=EASYBus_Pegelwandler.NichtInitialisiert;
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException,false);
                }                 
                // The library is freed at the end of every run, whatever happened above, so the
                // next run loads it again.
                this.EntLadeDLLFunktionen();

            }

            /// <summary>
            /// Starts a probe: InitializeComponents builds a new worker and resets state, then the
            /// port number is taken from the name, e.g. "COM3" gives 3. A name with no number left
            /// after removing "COM" makes Convert.ToInt16 throw FormatException before the worker
            /// starts.
            /// </summary>
            public void ErmittleSchnittstellenEinstellungenSelbstständig(string in_str_SchnittstellenBezeichnung)
            {
                this.InitializeComponents();
                this.priv_b_ModuleVorhanden = false;
                this.priv_i16_ComPort=Convert.ToInt16(in_str_SchnittstellenBezeichnung.Replace("COM",""));
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.RunWorkerAsync();
            }


			/// <summary>
			/// Raised from RunWorkerCompleted with empty EventArgs; the outcome is read from
			/// Pegelwandler and SindModuleVorhanden.
			/// </summary>
			public event System.EventHandler evh_SucheAbgeschlossen;

            public Boolean LäuftDerProzessNoch
            {
                get
                {
                    return (this.priv_b_ProcessRunning);
                }
            }

            public Boolean IstDerProzessBeendet
            {
                get
                {
                    return (this.priv_b_ProcessFinished);
                }
            }

            /// <summary>
            /// Final once IstDerProzessBeendet is true; during a run the worker thread may still
            /// change it.
            /// </summary>
            public EASYBus_Pegelwandler Pegelwandler
            {
                get
                {
                    return (this.priv_PegelWandler);
                }
            }
            public Int16 ComPortNummer
            {
                get
                {
                    return (this.priv_i16_ComPort);
                }
            }
            /// <summary>
            /// Cleared at each start and set only when the reset answer differs from -23.
            /// </summary>
            public Boolean SindModuleVorhanden
            {
                get
                {
                    return (this.priv_b_ModuleVorhanden);
                }
            }
        }


        /// <summary>
        /// Scans the bus on one COM port for modules and their channels. With a converter already
        /// chosen, a run opens the port, broadcasts a restart and a reset, then probes addresses 1,
        /// 11, 21 and on up to 91 by reading the serial number. For each plausible module it reads
        /// the channel count and, per channel, the measurement type, unit and display range, builds
        /// a Kanal and passes it to evh_KanalGefunden through the worker's progress report. Start
        /// it with VorhandeneKanäleUndModuleErmitteln; evh_SucheBeendet fires when the scan ends.
        /// </summary>
        public class EASYBus_VorhandeneKanäleUndModuleErmitteln
        {


            private delegate short EASYBus_CloseCom();

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);

            /// <summary>
            /// The string export takes a byte buffer and its length by pointer; on return
            /// TransmitString reads the buffer and the length written back through the same
            /// pointers.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_TransmitString(
                short Address,
                short TransmitCode,
                short* Priority,
                byte* String,
                short* StringLänge);

            /// <summary>
            /// The type export fills a caller-supplied byte buffer for a serial number; EBGetType
            /// treats a non-negative return as the number of bytes to decode and a negative one as
            /// an error code.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_GetType(
                int IDNumber,
                byte* TypeString);

            private IntPtr priv_DLL_Handle;
            private EASYBus_OpenCom EBOpenCom;
            private EASYBus_CloseCom CloseCom;
            private EASYBus_Transmit EB_Transmit;
            private EASYBus_GetType EB_GetType;
            private EASYBus_TransmitString EB_TransmitString;
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;

            private BackgroundWorker bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln;
            /// <summary>
            /// When true, silent or K06 blocks are skipped instead of ending the scan; set from the
            /// start call.
            /// </summary>
            private bool priv_b_SucheAlleModule;
            private bool priv_b_ProcessFinished;
            private bool priv_b_ProcessRunning;
            private short priv_i16_ErrorCode;
            private short priv_i16_ComPort;
            private EASYBus_Pegelwandler priv_PegelWandler;
            private short priv_i16_Adresse;
            private bool priv_b_DasModulIstEinLogger;
            private double priv_dbl_FloatValue;
            private short priv_i16_Priority;
            private int priv_i32_IntegerValue;
            private bool priv_b_ProzessAbrechen;
            /// <summary>
            /// Grows by one element per channel found; DoWork replaces it with an empty array at
            /// the start of each scan.
            /// </summary>
            private KanalBeschreibung.KanalBeschreibung.Kanal[] priv_KanalListe;
            /// <summary>
            /// Both names are set by the start call and copied into every KanalGefundenEventArgs.
            /// </summary>
            private string priv_str_ComputerBezeichnung;
            private string priv_str_SchnittstellenBezeichnung;

            /// -------------------------------------------------------------------
            /// <summary>
            /// Kommunikationsroutine: öffnet die Schnittstelle
            /// </summary>
            /// <param name="ComPortNummer">Comportnummer</param> 
            /// <param name="BaudRate">Baudrate</param>
            /// <param name="Pegelwandler">Der Verwendete Pegelwandler der an der seriellen Schnittstelle angeschlossen ist.</param>
            /// <returns>short: Erfolg des Befehls</returns>
            /// -------------------------------------------------------------------
            private short OpenCom(short ComPortNummer, short BaudRate, EASYBus_Pegelwandler Pegelwandler)
            {
                return this.EBOpenCom.Invoke(ComPortNummer, BaudRate, Convert.ToInt16(Pegelwandler));
            }

            /// -------------------------------------------------------------------
            /// <summary>
            /// Eine Funktion von EASYBus an das Modul "in_Adresse" senden und die Antwort, sofern vorhanden entgegen nehmen
            /// </summary>
            /// <param name="in_Adresse">an welche physikalische Adresse das Modul gesendet werden soll</param>
            /// <param name="in_TransmitCode">Halt ja, Funktion/Kommando halt.</param>
            /// <param name="ref_Priority">Priority liefert nach Rückkehr einen Wert, der etwas über den Systemstatus im Modul aussagt (siehe A0..Interface)</param>
            /// <param name="ref_FloatValue">Wird je nach Funktion gesetzt/abgefragt. Ein Messwert und alle Hilfswerte werden in diesem Parameter ausgetauscht.</param>
            /// <param name="ref_IntegerValue">Wird je nach Funktion gesetzt/abgefragt. Alle Integerwerte werden in diesem Parameter ausgetauscht.</param>
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                try
                {
                    short rState;

                    fixed (short* i16_Priority = &ref_Priority)
                    {
                        fixed (double* dbl_FloatValue = &ref_FloatValue)
                        {
                            fixed (int* i32_IntegerValue = &ref_IntegerValue)
                            {
                                rState = EB_Transmit.Invoke(
                                         in_Adresse,
                                         Convert.ToInt16(in_TransmitCode),
                                         i16_Priority,
                                         dbl_FloatValue,
                                         i32_IntegerValue);
                            }
                        }
                    }

                    return rState;
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                return (-100);
            }

            /// <summary>
            /// Fills a 1024-byte buffer through the native GetType export and decodes the first
            /// rResult bytes with UTF7Encoding. A negative return leaves the string empty and is
            /// passed back unchanged. If the call or the decoding throws, for instance for a null
            /// delegate or a length above 1024, the exception is logged and the out string is still
            /// assigned, empty.
            /// </summary>
            public unsafe short EBGetType(
                int in_i32_IDNummer,
                out string out_TypeString)
            {
                short rResult = 0;
                string LocalOut_TypeString = "";
                try
                {
                    byte[] TypeStringByte = new byte[1024]; 
                    // Pinning the first element pins the whole array; the native code receives its
                    // address.
                    fixed (byte* pStr = &TypeStringByte[0]) //Nicht Managed Byte array
                    {
                        rResult = EB_GetType.Invoke(
                            in_i32_IDNummer,
                            pStr);

                            UTF7Encoding TypeString = new UTF7Encoding();

                            if (rResult >= 0) //Kein Fehlercode
                            {
                                // rResult gives how many bytes to decode; e.g. a return of 6
                                // decodes bytes 0 to 5.
                                LocalOut_TypeString = TypeString.GetString(TypeStringByte, 0, rResult);
                                if (LocalOut_TypeString.Length <= 0)
                                {
                                    LocalOut_TypeString = "";
                                }
                            }

                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                out_TypeString = LocalOut_TypeString;
                return rResult;
            }

            /// <summary>
            /// Accepts two functions only: AnzeigewertSetzen, which gets a zeroed 1024-byte buffer
            /// with StringLength 1024, and StringSetzen, which sends StringToTransmit. Any other
            /// code returns -38 without calling the library. After a positive return the string is
            /// rebuilt from at most 17 buffer bytes, cut to the length written back, and 0 is
            /// returned; otherwise the string becomes null and the native code is returned.
            /// Exceptions give -100.
            /// </summary>
            private unsafe short TransmitString(
                short Address,
                EASYBus_Funktion TransmitCode,
                ref short Priority,
                ref string StringToTransmit,
                ref short StringLength)
            {
                try
                {

                    short rState = -38; //0xFFDA FehlerK06_Meldung
                    byte[] StringToTransmitByte;
                    if (TransmitCode == EASYBus_Funktion.AnzeigewertSetzen)
                    {
                        StringLength = 1024;
                        StringToTransmitByte = new byte[1024];
                    }
                    else if (TransmitCode == EASYBus_Funktion.StringSetzen)
                    {
                        // A length below 1 becomes a one-byte buffer holding only the terminator
                        // byte 0.
                        if (StringLength < 1)
                        {
                            StringLength = 1;
                            StringToTransmitByte = new byte[StringLength];
                            StringToTransmitByte[0] = 0;
                        }
                        else
                        {
                            // The buffer has StringLength bytes but only StringLength - 1
                            // characters are copied, so the last byte stays 0. Example:
                            // StringLength 5 and "ABCD" give bytes A, B, C, D, 0. StringToTransmit
                            // needs at least StringLength - 1 characters, or Substring throws and
                            // the method returns -100.
                            StringToTransmitByte = new byte[StringLength];
                            for (short cnt = 0; cnt < StringLength - 1; cnt++)
                            {
                                // Each character becomes one byte; a character above 255 makes
                                // Convert.ToByte throw OverflowException, ending in -100.
                                StringToTransmitByte[cnt] = Convert.ToByte(Convert.ToChar(StringToTransmit.Substring(cnt, 1)));
                            }
                        }
                    }
                    else
                    {
                        return (-38); //FehlerK06_Meldung = 0xFFDA
                    }

                    // Priority, the length and the buffer are pinned together for the duration of
                    // the native call, which may write into all three.
                    fixed (short* i16_Priority = &Priority)
                    {
                        fixed (short* i16_StringLength = &StringLength)
                        {
                            fixed (byte* pStr = &StringToTransmitByte[0]) //Nicht Managed Byte array
                            {
                                rState = EB_TransmitString.Invoke(
                                    Address,
                                    Convert.ToInt16(TransmitCode),
                                    i16_Priority,
                                    pStr,
                                    i16_StringLength);

                                UTF7Encoding TransmitString = new UTF7Encoding();


                                // Only a positive code counts as success here; a return of 0 takes
                                // the else branch and nulls the string.
                                if (rState > 0) //Kein Fehlercode
                                {
                                    short i16_NewStringLength = (short)StringToTransmitByte.GetLength(0);
                                    // At most 17 bytes are decoded, so even a 1024-byte buffer
                                    // yields a short string before the cut below.
                                    if (i16_NewStringLength > 17)
                                    {
                                        i16_NewStringLength = 17;
                                    }
                                    StringToTransmit = TransmitString.GetString(StringToTransmitByte, 0, i16_NewStringLength);
                                    // Remove keeps the first n characters, e.g. n = 6 keeps 6 of
                                    // 17. An n larger than the decoded string makes Remove throw,
                                    // which ends in -100.
                                    StringToTransmit = StringToTransmit.Remove((int)(*i16_StringLength)); //EB_TransmitString Übergabe wert, bei Rückmeldung zeigt dieser "StringLänge" die mögliche Anzahl der Zeichen auf
                                    rState = 0; //Kein Fehler
                                }
                                else
                                {
                                    StringToTransmit = null;
                                }
                            }
                        }
                    }
                    
                    return rState;
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                return (-100);
            }

            /// <summary>
            /// Same chained binding as in the probing class, extended by EBTransmitString and the
            /// native GetType export: six exports must resolve in order, otherwise the method
            /// reports false. As there, a non-zero handle on entry also leads to false.
            /// </summary>
            private bool LadeDLLFunktionen()
            {
                try
                {
                    if (priv_DLL_Handle == IntPtr.Zero)
                    {
                        // DLL laden
                        priv_DLL_Handle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL"); //laden der DLL

                        // *void EBOpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
                        IntPtr EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBOpenCom"); //Sucht die Funktion aus der DLL
                        if (EBOpenComAddress != IntPtr.Zero)
                        {
                            this.EBOpenCom = (EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(
                                EBOpenComAddress,
                                typeof(EASYBus_OpenCom));


                            // *void EBCloseCom();
                            EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBCloseCom");
                            if (EBOpenComAddress != IntPtr.Zero)
                            {
                                this.CloseCom = (EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(
                                    EBOpenComAddress,
                                    typeof(EASYBus_CloseCom));


                                // *void EBTransmit(short Adresse, short Function, double* FloatValue, int* IntegerValue);
                                EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmit");
                                if (EBOpenComAddress != IntPtr.Zero)
                                {
                                    this.EB_Transmit = (EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(
                                        EBOpenComAddress,
                                        typeof(EASYBus_Transmit));

                                    //short EBTransmitString(short Address, short TransmitCode, short* Priority, byte* String, short* StringLänge);
                                    EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmitString");
                                    if (EBOpenComAddress != IntPtr.Zero)
                                    {
                                        this.EB_TransmitString = (EASYBus_TransmitString)Marshal.GetDelegateForFunctionPointer(
                                            EBOpenComAddress,
                                            typeof(EASYBus_TransmitString));

                                        //int EBGetType(short IDNumber, byte* TypeString);
                                        EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "GetType");
                                        if (EBOpenComAddress != IntPtr.Zero)
                                        {
                                            this.EB_GetType = (EASYBus_GetType)Marshal.GetDelegateForFunctionPointer(
                                                EBOpenComAddress,
                                                typeof(EASYBus_GetType));

                                            EBOpenComAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "SetAdditionalDelay");
                                            if (EBOpenComAddress != IntPtr.Zero)
                                            {
                                                this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(
                                                EBOpenComAddress,
                                                typeof(EASYBus_SetAdditionalDelay));
                                                return (true);
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                priv_DLL_Handle = IntPtr.Zero;
                this.EntLadeDLLFunktionen();
                return (false);

            }

            /// <summary>
            /// Only a successful FreeLibrary clears all six delegates and the handle; otherwise
            /// they stay as they were.
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                try
                {
                    bool freeSuccessful = false;

                    if (priv_DLL_Handle != IntPtr.Zero)
                    {
                        freeSuccessful = EASYBus_Kommunikation.FreeLibrary(priv_DLL_Handle);

                        if (!freeSuccessful)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            this.SetAdditionalDelay = null;
                            this.EBOpenCom = null;
                            this.CloseCom = null;
                            this.EB_Transmit = null;
                            this.EB_TransmitString = null;
                            this.EB_GetType = null;
                            this.priv_DLL_Handle = IntPtr.Zero;

                        }
                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }

            }

            /// <summary>
            /// Resets for a new scan. The converter starts as NichtGewählt, but
            /// VorhandeneKanäleUndModuleErmitteln overwrites it right after this call.
            /// </summary>
            private void InitializeComponents()
            {
                this.InitializeBackgroundWorker();

                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                this.priv_i16_ComPort = -1;
                this.priv_b_SucheAlleModule = false;
                this.priv_PegelWandler = EASYBus_Pegelwandler.NichtGewählt;
                this.priv_b_ProzessAbrechen = false;
                EntLadeDLLFunktionen();
            }

            private void InitializeBackgroundWorker()
            {
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln = new BackgroundWorker();
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.WorkerReportsProgress = true;
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.WorkerSupportsCancellation = true;
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.DoWork += new DoWorkEventHandler(this.DoWork);
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            }


            private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                this.priv_b_ProcessRunning = false;
                this.priv_b_ProcessFinished = true;
                if (this.evh_SucheBeendet != null)
                {
                    this.evh_SucheBeendet.BeginInvoke(this, new EventArgs(), null, null);
                }
            }

            /// <summary>
            /// Runs on the starting thread's context for each ReportProgress. Only a UserState
            /// whose exact type is Kanal is forwarded, together with the interface and computer
            /// names stored at start. BeginInvoke hands the handler the same Kanal object that
            /// stays in priv_KanalListe, on a pool thread.
            /// </summary>
            void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                if ((e.UserState != null) && e.UserState.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                { 
                    if (this.evh_KanalGefunden !=null)
                    {
                        this.evh_KanalGefunden.BeginInvoke(this, new KanalGefundenEventArgs((Kanal)e.UserState, this.priv_str_SchnittstellenBezeichnung, this.priv_str_ComputerBezeichnung), null, null);
                    }
                }
            }


			/// <summary>
			/// Setting true ends the address loop at its next check, after the current module is
			/// complete. DoWork clears the flag when it begins, so a value set before the run
			/// starts has no effect.
			/// </summary>
			public Boolean SucheAbbrechen
			{
				set
				{
                    this.priv_b_ProzessAbrechen = value;
				}
			}

			private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                this.priv_b_ProzessAbrechen = false;
                this.priv_b_ProcessRunning = true;
                this.priv_b_ProcessFinished = false;
                // The result starts as NichtInitialisiert and is replaced by an error enum, an
                // error code or the module count, depending on how the scan ends; when the scan
                // simply runs past address 91, the last value set stays.
                e.Result = EASYBus_Pegelwandler.NichtInitialisiert;
                this.priv_KanalListe = new Kanal[0];
                try
                {
                    // Module blocks are ten addresses wide and the probe starts at 1; ModulCounter
                    // counts plausible modules for the progress figure and the final result.
                    short adresse = 1;
                    short ModulCounter = 0;

                    // A converter in this list stops the scan with
                    // KeinPegelwandlerFürKommunikationsSchnittstelleVorhanden before the library
                    // is loaded. GRS_3000_3100_3105_3110, the value the probing class reports, is
                    // not in it and goes on.
                    if ((this.priv_PegelWandler == EASYBus_Pegelwandler.KonnteNichtErmitteltWerden) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.NichtGewählt) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.NichtInitialisiert) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.UnbekannterPegelwander) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.USB_100) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.USB_100TestOhneOutBuffer) ||
                         (this.priv_PegelWandler == EASYBus_Pegelwandler.EB_3000) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.EBW_1_2_3_64_240) ||
                        (this.priv_PegelWandler == EASYBus_Pegelwandler.EBW_64E)
                        ) //<PRJ_Lang DeDe="Noch kein Pegelwandler ausgewählt.">No converter selected yet.</PRJ_Lang>
                    {
                        e.Result = Lokalisierung.Lokalisierung.MelgungsGruppen.FehlerMeldungen.KeinPegelwandlerFürKommunikationsSchnittstelleVorhanden;
                    }
                    else
                    {

                        // If binding fails the result stays NichtInitialisiert and nothing is
                        // sent.
                        if (this.LadeDLLFunktionen())
                        {
                            try
                            {

                                // Opens at a fixed 4800 baud with the chosen converter; a negative
                                // code leads to the else branch near the end.
                                this.priv_i16_ErrorCode = this.OpenCom(this.priv_i16_ComPort, 4800, this.priv_PegelWandler);

                                if (this.priv_i16_ErrorCode >= 0)
                                {
                                    try
                                    {
                                        // Restart and then reset go to broadcast address 255;
                                        // their return codes are not checked.
                                        this.Transmit(255, EASYBus_Funktion.SensormodulNeustart, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);

                                        this.Transmit(255, EASYBus_Funktion.Rücksetzen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);

                                        //Damit sich die Module beruhigen, warte kurz
                                        System.Threading.Thread.Sleep(5000);

                                        // One pass per ten-address block. The loop ends when
                                        // SucheAbbrechen is set from outside, or when the code
                                        // below sets the same flag at the end of the range or on
                                        // an error.
                                        while (!priv_b_ProzessAbrechen)
                                        { 
                                            this.priv_i32_IntegerValue = 0x00000000; //Gehe vom Standard aus

                                            //1. Prüfe ob die Adresse existiert.
                                            this.priv_i16_ErrorCode=this.Transmit(adresse,EASYBus_Funktion.SerienNummerLesen,ref this.priv_i16_Priority,ref this.priv_dbl_FloatValue,ref this.priv_i32_IntegerValue);
                                            // A successful read is then checked for plausibility;
                                            // failing either check turns the code into -23, so the
                                            // module is treated like an empty address.
                                            if (this.priv_i16_ErrorCode >= 0)
                                            {
                                                // The top four bits of the serial must equal 3 or 4.
                                                // Example: 0x31234567 masked with 0xF0000000 gives
                                                // 0x30000000 and passes, while 0x51234567 gives
                                                // 0x50000000 and fails.
                                                if((((this.priv_i32_IntegerValue) & (0xF << 28)) != (3 << 28))
                                                    &&(((this.priv_i32_IntegerValue) & (0xF << 28)) != (4 << 28)))//Es muss sich um ein Gerät oder sensor (siehe A0/A1) handeln (3 oder 4) in den ersten 4 Bits
                                                {
                                                    //Modul habe es wohl falsch verstanden.
                                                    this.priv_i16_ErrorCode=-23;
                                                }
                                                else if(((this.priv_i32_IntegerValue) & 0x0000FFFF) < (19 << 8)) //SW Version 1337 => 0x539, V910 => 0x38E (Zu Alt, Lesbarkeits Probleme machen und nicht gewünscht)
                                                {
                                                    //Modul habe es wohl falsch verstanden.
                                                    this.priv_i16_ErrorCode=-23;
                                                }
                                            }
                                            //Modul nicht gesteckt bzw. nicht Plausibel
                                            if (this.priv_i16_ErrorCode >= 0)
                                            {
                                                // The counter also drives the progress figure and
                                                // becomes e.Result when the scan later stops on a
                                                // K06 answer.
                                                ModulCounter++;   //Fehler Code muss Erreicht und Mindestens ein Modul gefunden worden sein , bevor die Suche nicht mehr fortgeführt wird.
                                                // The serial is copied twice now, before later
                                                // Transmit calls overwrite priv_i32_IntegerValue;
                                                // the first copy names each channel and the second
                                                // becomes its BasisKanal.
                                                int i32_ModulSerienNr = this.priv_i32_IntegerValue;
                                                int i32_BasisModulSerienNr = this.priv_i32_IntegerValue;
                                                //2...: ist das modul ein logger
                                                this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.LoggerZustandLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                if (this.priv_i16_ErrorCode == 0)
                                                {
                                                    priv_b_DasModulIstEinLogger = true;
                                                }
                                                this.priv_i16_ErrorCode = 0;

                                                // The channel count defaults to 1 and falls back to
                                                // 1 when reading it fails. Messart and
                                                // AnzeigeEinheit start at 0 per module and keep the
                                                // last accepted value across that module's channels.
                                                short i16_MessKanaele = 1;
                                                Lokalisierung.Lokalisierung.Messarten._enum Messart = 0;
                                                Lokalisierung.Lokalisierung.Einheiten._enum AnzeigeEinheit = 0;


                                                this.priv_i16_ErrorCode = this.Transmit(adresse, EASYBus_Funktion.AnzahlDerKanälelLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                if (this.priv_i16_ErrorCode < 0) //Problem beim Einlesen
                                                {
                                                    i16_MessKanaele = 1;
                                                }
                                                else
                                                {
                                                    // The integer answer is narrowed to short; a count
                                                    // of 0 or below adds no channel in the loop that
                                                    // follows.
                                                    i16_MessKanaele = (short)this.priv_i32_IntegerValue;
                                                }



                                                // One Kanal per channel at consecutive addresses.
                                                // Example: a module at 21 with 3 channels gives bus
                                                // addresses 21, 22, 23 and channel numbers 1, 2, 3.
                                                for (int intCnt2 = 0; intCnt2 < i16_MessKanaele; intCnt2++)
                                                {
                                                    this.priv_i16_Adresse = (short)(adresse + intCnt2);

                                                    // The array grows by one per channel, so the new
                                                    // Kanal is always the last element, which the lines
                                                    // below address as Length - 1.
                                                    Array.Resize(ref this.priv_KanalListe, this.priv_KanalListe.Length + 1);
                                                    string TypeString = "";
                                                    // The type string is fetched per channel using the
                                                    // module serial; a failure leaves it empty and the
                                                    // Kanal is still created.
                                                    this.EBGetType(i32_ModulSerienNr, out TypeString);
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1] = new Kanal(
                                                        i32_ModulSerienNr,
                                                        (short)(intCnt2 + 1),
                                                        TypeString);
                                                    // The identification is the serial formatted by
                                                    // SerienNummerAlsStringGenerieren, so every channel
                                                    // of one module shares it.
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].IdentifikationÄndern(EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(i32_ModulSerienNr));
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].VerwendeKanalInAufzeichnung = true;
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].BusAdresse = this.priv_i16_Adresse;
                                                    // Every found channel starts with a 15-minute cycle
                                                    // and the library-wide minimum rate as its lower
                                                    // limit.
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].KleinsteZyklusZeit = EASYBus_Systemkonstanten.KleinsteMessrate; //Mindest Messrate
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].ZyklusZeit = new TimeSpan(0, 15, 0);                                                 
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].BasisKanal = i32_BasisModulSerienNr;

                                                    // Only a successful read whose value is defined in
                                                    // Messarten._enum replaces Messart; otherwise the
                                                    // previous value is stored together with the read's
                                                    // error code.
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigeMessartLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                    if ((this.priv_i16_ErrorCode >= 0) && System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Messarten._enum), (long)this.priv_i32_IntegerValue))
                                                    {
                                                        Messart = (Lokalisierung.Lokalisierung.Messarten._enum)(this.priv_i32_IntegerValue);
                                                    }
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].WertSetzen(WerteTypen.WerteTyp.Messart, DateTime.UtcNow, (int)Messart,this.priv_i16_ErrorCode, true);

                                                    // Same rule for the unit: an undefined value or a
                                                    // failed read keeps the previous unit and stores it
                                                    // with the error code.
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigeEinheitLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                    if ((this.priv_i16_ErrorCode >= 0) && System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Einheiten._enum), (long)this.priv_i32_IntegerValue))
                                                    {
                                                        AnzeigeEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)(this.priv_i32_IntegerValue);
                                                    }
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].WertSetzen(WerteTypen.WerteTyp.Einheit, DateTime.UtcNow, (int)AnzeigeEinheit,this.priv_i16_ErrorCode, true);


                                                    // The maximum is stored whatever the code, with the
                                                    // code attached; a successful read also supplies the
                                                    // decimal point position from its integer answer.
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMaxLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].WertSetzen(WerteTypen.WerteTyp.KanalAnzeigeBereichMax, DateTime.UtcNow, this.priv_dbl_FloatValue,this.priv_i16_ErrorCode, true);
                                                    if (this.priv_i16_ErrorCode >= 0)
                                                    {
                                                        this.priv_KanalListe[this.priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)this.priv_i32_IntegerValue;
                                                    }

                                                    //für CO2 Kanal nicht implementiert (nicht definiert in Sensor)
                                                    if(this.priv_i16_ErrorCode != Convert.ToInt16(Lokalisierung.Lokalisierung.MelgungsGruppen.FehlerMeldungen.FehlerK06_Meldung))
                                                    { 
                                                        // A successful minimum read overwrites the decimal
                                                        // point position from its integer answer; if it
                                                        // fails, a display value read is tried for that
                                                        // position instead.
                                                        this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMinLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                        this.priv_KanalListe[this.priv_KanalListe.Length - 1].WertSetzen(WerteTypen.WerteTyp.KanalAnzeigeBereichMin, DateTime.UtcNow, this.priv_dbl_FloatValue,this.priv_i16_ErrorCode, true);
                                                        if (this.priv_i16_ErrorCode >= 0)
                                                        {
                                                            this.priv_KanalListe[this.priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)this.priv_i32_IntegerValue;
                                                        }
                                                        else
                                                        {
                                                            this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigewertLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatValue, ref this.priv_i32_IntegerValue);
                                                            if (this.priv_i16_ErrorCode >= 0)
                                                            {
                                                                this.priv_KanalListe[this.priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)this.priv_i32_IntegerValue;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.priv_KanalListe[this.priv_KanalListe.Length - 1].WertSetzen(WerteTypen.WerteTyp.KanalAnzeigeBereichMin, DateTime.UtcNow, this.priv_dbl_FloatValue,this.priv_i16_ErrorCode, true);
                                                    }
                                                    //3. Beschreibungsname und Bezeichner festsetzen
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].Bezeichner = this.priv_KanalListe[this.priv_KanalListe.Length - 1].GeräteType;
                                                    this.priv_KanalListe[this.priv_KanalListe.Length - 1].BeschreibungName = this.priv_KanalListe[this.priv_KanalListe.Length - 1].GeräteType;

                                                    // Progress figure: 32768 / (17 + ModulCounter) × 45
                                                    // >> 10, minus ModulCounter, all in integers.
                                                    // Example: ModulCounter 1 gives 32768/18 = 1820, ×
                                                    // 45 = 81900, >> 10 = 79, minus 1 = 78; ModulCounter
                                                    // 2 gives 1724, 77580, 75, then 73. It depends only
                                                    // on the module count, so all channels of a module
                                                    // report the same figure.
                                                    int Prozent = (((((int)0x1 << 15) / (17 + ModulCounter)) * 45) >> 10) - ((int)ModulCounter);

                                                    // ReportProgress queues the Kanal for
                                                    // ProgressChanged on the starting thread's context,
                                                    // which raises evh_KanalGefunden; the scan does not
                                                    // wait for the handler.
                                                    this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.ReportProgress(Prozent, this.priv_KanalListe[this.priv_KanalListe.Length - 1]); //Aufrufen bei Kanal gefunden
                                                }
                                                // Next block: the probe runs 1, 11, and on to 91;
                                                // after 91 the address becomes 101, which is at
                                                // least 99 and ends the scan.
                                                adresse = (short)(adresse + 10);
                                                if (adresse >= 99)
                                                {
                                                    this.priv_b_ProzessAbrechen = true;
                                                }
                                            }
                                            else if (this.priv_i16_ErrorCode == Convert.ToInt32(Lokalisierung.Lokalisierung.MelgungsGruppen.FehlerMeldungen.FehlerK06_Meldung))
                                            {
                                                // A K06 answer at an address: in full-search mode
                                                // the block is skipped; otherwise the scan ends with
                                                // the module count as result, e.g. 2 after two
                                                // modules were found.
                                                if (this.priv_b_SucheAlleModule) //Wenn im Modul Auswahlmodus dies nihct als Fehler ansehen.
                                                { 
                                                    adresse = (short)(adresse + 10);
                                                    if (adresse >= 99)
                                                    {
                                                        this.priv_b_ProzessAbrechen = true;
                                                    }
                                                }
                                                else
                                                {
                                                    e.Result = (short)ModulCounter; //Ein oder mehrere Module gefunden, also kein Fehler
                                                    this.priv_b_ProzessAbrechen = true;
                                                }
                                            }

                                            else
                                            {
                                                // Any other error (e.g. -23, no module) stores the
                                                // code; the scan goes on at the next block when all
                                                // modules are searched, otherwise it ends here.
                                                e.Result = this.priv_i16_ErrorCode;
                                                // Example without full search: silence at address 1
                                                // ends the scan at once with that code as result.
                                                // With full search, silence at 11 moves on to 21 and
                                                // so on; at 91 the test adresse < 91 fails and the
                                                // scan ends.
                                                if (this.priv_b_SucheAlleModule && adresse < 91) adresse = (short)(adresse + 10); else this.priv_b_ProzessAbrechen = true;
                                            }
                                        }
                                    }
                                    catch (Exception expException)
                                    {
                                        // An exception in the scan is logged; e.Result keeps its
                                        // last value and the port is still closed below.
                                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException,false);
                                    }
                                    // Closes the port after every scan that opened it, whether the
                                    // scan ended normally or by exception.
                                    this.CloseCom.Invoke();
                                }
                                else
                                {
                                    // Open failed: the generic
                                    // KonnteSchnittstelleNichtInitialisieren is replaced by the
                                    // matching FehlerMeldungen value whenever the returned code is
                                    // defined there.
                                    e.Result = Lokalisierung.Lokalisierung.MelgungsGruppen.FehlerMeldungen.KonnteSchnittstelleNichtInitialisieren;
                                    if (System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.FehlerMeldungen._enum), (long)this.priv_i16_ErrorCode))
                                    {
                                        e.Result = ((Lokalisierung.Lokalisierung.FehlerMeldungen._enum)(this.priv_i16_ErrorCode));
                                    }

                                }

                            }
                            catch (Exception expException)
                            {
                                // An exception around opening reports
                                // KonnteSchnittstelleNichtInitialisieren.
                                e.Result = Lokalisierung.Lokalisierung.MelgungsGruppen.FehlerMeldungen.KonnteSchnittstelleNichtInitialisieren;
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException, false);
                            }
                        }
                    }

                }
                catch (Exception expException)
                {
                    // An exception outside the inner handlers reports KonnteNichtErmitteltWerden.
                    e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException, false);
                }
                // The library is freed after every scan, so the next scan loads it again.
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Starts a scan. InitializeComponents runs first because it resets fields assigned
            /// here. The port number comes from the name, e.g. "COM7" gives 7; Int16.Parse throws
            /// FormatException before the worker starts when no number remains.
            /// in_b_SucheAlleModule true makes the scan skip silent or K06 blocks instead of
            /// stopping at the first.
            /// </summary>
            public void VorhandeneKanäleUndModuleErmitteln(string in_str_SchnittstellenBezeichnung, EASYBus_Pegelwandler in_Pegelwandler,string in_str_ComputerBezeichnung, bool in_b_SucheAlleModule = false)
            {
                this.InitializeComponents();
                this.priv_b_SucheAlleModule = in_b_SucheAlleModule;
                this.priv_str_ComputerBezeichnung=in_str_ComputerBezeichnung;

                this.priv_str_SchnittstellenBezeichnung=in_str_SchnittstellenBezeichnung;
                this.priv_i16_ComPort=Int16.Parse(in_str_SchnittstellenBezeichnung.Replace("COM",""));
                this.priv_PegelWandler=in_Pegelwandler;
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.RunWorkerAsync();
            }


			/// <summary>
			/// evh_SucheBeendet is raised with empty EventArgs once the worker completes; the
			/// channels have already gone out one by one through evh_KanalGefunden.
			/// </summary>
			public event System.EventHandler evh_SucheBeendet;
			public event KanalGefundenEventHandler evh_KanalGefunden;
		}

        /// <summary>
        /// Keeps one COM port open on a BackgroundWorker and carries out commands queued with
        /// BefehlHinzufügen, one at a time in arrival order. A command may first look up the module
        /// address by serial number or read the serial from a known address; then its function is
        /// sent, the system status is read when Priority comes back non-zero, and the outcome goes
        /// out through evh_EASYBusFunktionBeendet. Interface errors close the port and free the
        /// library, after which the worker opens it again; ProzessBeenden signals the wait handle
        /// that ends the loop. PortSettings must be called before StartProcessInBackground.
        /// </summary>
        public class EASYBus_DatenVerbindung
        {

            #region "EASYBus spezifische Funktionen einlesen und bereitstellen"

            /// <summary>
            /// The delegate types mirror the native exports that LadeDLLFunktionen binds; their
            /// signatures must match the exports exactly since no checking happens at binding.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_CloseCom();
            
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int EASYBus_GetAdditionalDelay();

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);
            
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_TransmitString(
                short Address,
                short TransmitCode,
                short* Priority,
                byte* String,
                short* StringLänge);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private unsafe delegate short EASYBus_GetType(
                int IDNumber, 
                byte* TypeString);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate short EASYBus_Sysinit(short PlatzHalter);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int EASYBus_ReadID(short IndexNummer);

            /// <summary>
            /// True from a successful open until the loop ends or an exception closes the port.
            /// </summary>
            private bool _b_PortGeöffnet = false;

            /// <summary>
            /// Library handle; LadeDLLFunktionen loads only while it is IntPtr.Zero.
            /// </summary>
            private IntPtr privIntPtrDLLHandle;
            private EASYBus_OpenCom OpenCom;
            private EASYBus_CloseCom CloseCom;
            private EASYBus_GetAdditionalDelay GetAdditionalDelay;
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;
            private EASYBus_Transmit EB_Transmit;
            private EASYBus_TransmitString EB_TransmitString;
            private EASYBus_GetType EB_GetType;
            private EASYBus_Sysinit SysInit;
            private EASYBus_ReadID ReadID;

            /// -------------------------------------------------------------------
            /// <summary>
            /// Eine Funktion von EASYBus an das Modul "in_Adresse" senden und die Antwort, sofern vorhanden entgegen nehmen
            /// </summary>
            /// -------------------------------------------------------------------      
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                // Same pinning wrapper as in the search classes: -100 on any exception, including
                // a null EB_Transmit after the library was freed by an error path.
                try
                {
                    short rState;

                    fixed (short* i16_Priority = &ref_Priority)
                    {
                        fixed (double* dbl_FloatValue = &ref_FloatValue)
                        {
                            fixed (int* i32_IntegerValue = &ref_IntegerValue)
                            {
                                rState = EB_Transmit.Invoke(
                                    in_Adresse,
                                    Convert.ToInt16(in_TransmitCode),
                                    i16_Priority,
                                    dbl_FloatValue,
                                    i32_IntegerValue);
                            }
                        }
                    }

                    return rState;
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                return (-100);
            }

            private unsafe short TransmitString(
                short Address,
                EASYBus_Funktion TransmitCode,
                ref short Priority,
                ref string StringToTransmit,
                ref short StringLength)
            {
                // Identical in behaviour to the scan class's TransmitString: only
                // AnzeigewertSetzen and StringSetzen reach the library, the answer is cut to at
                // most 17 bytes and then to the returned length, and success gives 0.
                try
                {

                    short rState = -38; //0xFFDA FehlerK06_Meldung
                    byte[] StringToTransmitByte;
                    if (TransmitCode == EASYBus_Funktion.AnzeigewertSetzen)
                    {
                        StringLength = 1024;
                        StringToTransmitByte = new byte[1024];
                    }
                    else if (TransmitCode == EASYBus_Funktion.StringSetzen)
                    {
                        if (StringLength < 1)
                        {
                            StringLength = 1;
                            StringToTransmitByte = new byte[StringLength];
                            StringToTransmitByte[0] = 0;
                        }
                        else
                        {
                            // The last byte of the StringLength-byte buffer is left 0 as
                            // terminator, so at most StringLength - 1 characters are sent.
                            StringToTransmitByte = new byte[StringLength];
                            for (short cnt = 0; cnt < StringLength - 1; cnt++)
                            {
                                StringToTransmitByte[cnt] = Convert.ToByte(Convert.ToChar(StringToTransmit.Substring(cnt, 1)));
                            }
                        }
                    }
                    else
                    {
                        return (-38); //FehlerK06_Meldung = 0xFFDA
                    }

                    fixed (short* i16_Priority = &Priority)
                    {
                        fixed (short* i16_StringLength = &StringLength)
                        {
                            fixed (byte* pStr = &StringToTransmitByte[0]) //Nicht Managed Byte array
                            {
                                rState = EB_TransmitString.Invoke(
                                    Address,
                                    Convert.ToInt16(TransmitCode),
                                    i16_Priority,
                                    pStr,
                                    i16_StringLength);

                                UTF7Encoding TransmitString = new UTF7Encoding();


                                // A return of 0 is handled like an error here and sets the string
                                // to null.
                                if (rState > 0) //Kein Fehlercode
                                {
                                    short i16_NewStringLength = (short)StringToTransmitByte.GetLength(0);
                                    if (i16_NewStringLength > 17)
                                    {
                                        i16_NewStringLength = 17;
                                    }
                                    StringToTransmit = TransmitString.GetString(StringToTransmitByte, 0, i16_NewStringLength);
                                    StringToTransmit = StringToTransmit.Remove((int)(*i16_StringLength)); //EB_TransmitString Übergabe wert, bei Rückmeldung zeigt dieser "StringLänge" die mögliche Anzahl der Zeichen auf
                                    rState = 0; //Kein Fehler
                                }
                                else
                                {
                                    StringToTransmit = null;
                                }
                            }
                        }
                    }

                    return rState;
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                return (-100);
            }

            public unsafe short EBGetType(
                int in_i32_IDNummer,
                out string out_TypeString)
            {
                short rResult = 0;
                string LocalOut_TypeString = "";
                // Decodes the type string for the result events; the out string is assigned in
                // every case, empty unless decoding succeeded.
                try
                {
                    byte[] TypeStringByte = new byte[1024]; 
                    fixed (byte* pStr = &TypeStringByte[0]) //Nicht Managed Byte array
                    {
                        rResult = EB_GetType.Invoke(
                            in_i32_IDNummer,
                            pStr);

                            UTF7Encoding TypeString = new UTF7Encoding();

                            if (rResult >= 0) //Kein Fehlercode
                            {
                                LocalOut_TypeString = TypeString.GetString(TypeStringByte, 0, rResult);
                                if (LocalOut_TypeString.Length <= 0)
                                {
                                    LocalOut_TypeString = "";
                                }
                            }

                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                out_TypeString = LocalOut_TypeString;
                return rResult;
            }

            /// <summary>
            /// Unlike the search classes, each export is looked up on its own, so a missing export
            /// only leaves its delegate null and nothing reports success. DoWork calls this while
            /// OpenCom is null; a delegate that stays null later fails as NullReferenceException in
            /// the loop's catch or as -100 inside Transmit.
            /// </summary>
            private void LadeDLLFunktionen()
            {
                try
                {
                    if (privIntPtrDLLHandle == IntPtr.Zero)
                    {
                        // DLL laden
                        privIntPtrDLLHandle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL");

                        // *void EBOpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
                        IntPtr EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBOpenCom");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.OpenCom = (EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_OpenCom));
                        }

                        // *void EBCloseCom();
                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBCloseCom");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.CloseCom = (EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_CloseCom));
                        }

                        // *void GetAdditionalDelay();
                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "GetAdditionalDelay");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.GetAdditionalDelay = (EASYBus_GetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_GetAdditionalDelay));
                        }

                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "SetAdditionalDelay");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_SetAdditionalDelay));
                        }

                        // *void EBTransmit(short Adresse, short Function, double* FloatValue, int* IntegerValue);
                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBTransmit");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.EB_Transmit = (EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_Transmit));
                        }

                        //short EBTransmitString(short Address, short TransmitCode, short* Priority, byte* String, short* StringLänge);
                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBTransmitString");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.EB_TransmitString = (EASYBus_TransmitString)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_TransmitString));
                        }

                        //int EBGetType(short IDNumber, byte* TypeString);
                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "GetType");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.EB_GetType = (EASYBus_GetType)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_GetType));
                        }

                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBSysinit");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.SysInit = (EASYBus_Sysinit)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_Sysinit));
                        }

                        EASYBusFunktionAddress = EASYBus_Kommunikation.GetProcAddress(privIntPtrDLLHandle, "EBReadID");
                        if (EASYBusFunktionAddress != IntPtr.Zero)
                        {
                            this.ReadID = (EASYBus_ReadID)Marshal.GetDelegateForFunctionPointer(
                                EASYBusFunktionAddress,
                                typeof(EASYBus_ReadID));
                        }
                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                    // A failure while binding clears the handle; the next outer-loop pass calls
                    // this again as long as OpenCom is still null.
                    privIntPtrDLLHandle = IntPtr.Zero;
                    this.EntLadeDLLFunktionen();
                }

            }

            /// <summary>
            /// Frees the library; only a successful FreeLibrary clears all nine delegates and the
            /// handle, and the null OpenCom then makes the next loop pass load the library again.
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                try
                {
                    bool freeSuccessful = false;

                    if (privIntPtrDLLHandle != IntPtr.Zero)
                    {
                        freeSuccessful = EASYBus_Kommunikation.FreeLibrary(privIntPtrDLLHandle);
                        
                        if (!freeSuccessful)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            this.OpenCom=null;
                            this.CloseCom=null;
                            this.GetAdditionalDelay=null;
                            this.SetAdditionalDelay=null;
                            this.EB_Transmit=null;
                            this.EB_TransmitString=null;
                            this.EB_GetType=null;
                            this.SysInit=null;
                            this.ReadID=null;
                            privIntPtrDLLHandle = IntPtr.Zero;

                        }
                    }
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }

            }

            #endregion

            private bool priv_b_ProzessBeenden;
            /// <summary>
            /// Created once, in the constructor; StartProcessInBackground reuses it, and
            /// RunWorkerAsync throws InvalidOperationException while it is still busy.
            /// </summary>
            private BackgroundWorker bgw;
            private bool priv_b_ProcessFinished;
            private bool priv_b_ProcessRunning;
            private System.Collections.Generic.List<KanalBeschreibung.KanalBeschreibung.Kanal> priv_ListeDerZuÜberwachendenKanäle;
            /// <summary>
            /// First-in, first-out command queue shared by callers and the worker; every change to
            /// it happens under Monitor on the list object itself.
            /// </summary>
            private System.Collections.Generic.List<HintergrundProzesse.BefehlVonExtern> priv_ListeDerAbzuarbeitendenBefehle;
            private short priv_i16_ErrorCode;
            private short priv_i16_ComPort;
            /// <summary>
            /// Applied with SetAdditionalDelay after every successful open; set by PortSettings.
            /// </summary>
            private int priv_i32_AdditionalDelay;
            private string priv_str_SchnittstellenBezeichnung;
            /// <summary>
            /// Both start at -1; StartProcessInBackground refuses to start until PortSettings
            /// supplies valid values.
            /// </summary>
            private short priv_i16_BaudRate;
            private short priv_i16_PegelWandler;
            private short priv_i16_Adresse;
            private bool priv_b_DasModulIstEinLogger;
            /// <summary>
            /// Operand fields pinned by Transmit. Each command overwrites them, so DoWork copies
            /// the answer to locals before a status read reuses them.
            /// </summary>
            private double priv_dbl_FloatWert;
            private short priv_i16_Priority;
            private int priv_i32_IntegerValue;
            /// <summary>
            /// The start is set when DoWork begins and the end when the worker completes;
            /// ÜbertragungsDauer is their difference.
            /// </summary>
            private DateTime priv_dt_ZeitpunktStart;
            private DateTime priv_dt_ZeitpunktEnde;
            /// <summary>
            /// Set by ProzessAbbrechen and passed out as e.Cancel when DoWork ends.
            /// </summary>
            private bool priv_b_ProzessAbrechen;
            private string priv_str_ComputerBezeichnung;
            /// <summary>
            /// Last interface state, which ProgressChanged reports to
            /// evh_SchnittstellenStatusGeändert.
            /// </summary>
            private KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status priv_SchnittstellenStatus;

            public event SchnittstellenStatusGeändertEventHandler evh_SchnittstellenStatusGeändert;

            /// <summary>
            /// Builds the worker and the empty lists once; no port is opened until PortSettings and
            /// StartProcessInBackground are called.
            /// </summary>
            public EASYBus_DatenVerbindung()
            {
                this.InitializeComponents();
            }

            /// <summary>
            /// Also frees the library if a handle is held; at construction the handle is still
            /// zero, so nothing is freed then.
            /// </summary>
            private void InitializeComponents()
            {
                this.InitializeBackgroundWorker();
                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                this.priv_i16_ComPort = -1;
                this.priv_i16_BaudRate = -1;
                this.priv_i16_PegelWandler = -1;
                this.priv_i16_Adresse = 255; //ist die Broadcast Adresse
                this.priv_b_ProzessAbrechen = false;
                this.priv_b_ProzessBeenden = false;
                this.priv_ListeDerZuÜberwachendenKanäle=new System.Collections.Generic.List<KanalBeschreibung.KanalBeschreibung.Kanal>();
                this.priv_ListeDerAbzuarbeitendenBefehle=new System.Collections.Generic.List<HintergrundProzesse.BefehlVonExtern>();
                EntLadeDLLFunktionen();
            }

            public event KanalGefundenEventHandler evh_KanalGefunden;

            private void InitializeBackgroundWorker()
            {
                this.bgw = new BackgroundWorker();
                this.bgw.WorkerReportsProgress = true;
                this.bgw.WorkerSupportsCancellation = true;
                this.bgw.DoWork += new DoWorkEventHandler(this.DoWork);
                this.bgw.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
                this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            }

            
            /// <summary>
            /// Logs the end, stores the end time for ÜbertragungsDauer and clears the running flag
            /// before raising evh_ProcessFinished with the worker's RunWorkerCompletedEventArgs,
            /// whose Result holds the last error code or the caught exception.
            /// </summary>
            private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("DatenAufzeichnungsThreadBeendet")),
                    this.GetType(),
                    System.Reflection.MethodInfo.GetCurrentMethod(),
                    System.Diagnostics.EventLogEntryType.FailureAudit);
                this.priv_dt_ZeitpunktEnde = System.DateTime.Now.ToUniversalTime();
                this.priv_b_ProcessRunning=false;
                this.priv_b_ProcessFinished=true;
                if (this.evh_ProcessFinished != null)
                {
                    this.evh_ProcessFinished.BeginInvoke(this, e, null, null);
                }
            }

            /// <summary>
            /// Called by the worker's progress machinery and also directly from DoWork with null
            /// arguments; on those direct calls the handler runs synchronously on the worker thread
            /// with a null sender. The status always comes from priv_SchnittstellenStatus, never
            /// from the arguments.
            /// </summary>
            void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                if (this.evh_SchnittstellenStatusGeändert != null)
                {
                    this.evh_SchnittstellenStatusGeändert(sender, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.priv_str_SchnittstellenBezeichnung,null));
                }
            }

            public KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status SchnittStellenStatus
            {
                get
                {
                    return(this.priv_SchnittstellenStatus);
                }
            }



			/// <summary>
			/// AutoResetEvent: a Set from ProzessBeenden stays signalled until one WaitOne in
			/// DoWork consumes it, so a stop requested while the worker sleeps or handles a command
			/// is seen at the next wait. StartProcessInBackground resets it so a stop left from an
			/// earlier run does not end the new one at once.
			/// </summary>
			private System.Threading.EventWaitHandle priv_evh_ThreadBeenden = new System.Threading.AutoResetEvent(false);

            /// <summary>
            /// Taken from the application culture when this object is created.
            /// </summary>
            private System.Globalization.CultureInfo priv_Sprache = System.Windows.Forms.Application.CurrentCulture;

            /// <summary>
            /// Setting it changes the global Lokalisierung.Sprache on the caller's thread at once;
            /// the worker loop re-applies the value on every cycle when the global one differs.
            /// </summary>
            public System.Globalization.CultureInfo Sprache
            {
                get
                {
                    return priv_Sprache;
                }
                set
                {
                    priv_Sprache = value;
                    Lokalisierung.Lokalisierung.Sprache = priv_Sprache;
                }
            }

            private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                try
                {   
                    // Runs until stopped: the outer loop opens or reopens the port, the inner loop
                    // handles queued commands every 25 ms. The code starts at -10 so that an
                    // OpenCom call that throws leads to the wait-and-retry branch.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("GALRERIO Thread gestartet: COM{0}"),priv_i16_ComPort),
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        System.Diagnostics.EventLogEntryType.SuccessAudit);
                    this.priv_i16_ErrorCode = -10; //serielle Schnittstelle nicht bereit
                    this.priv_dt_ZeitpunktStart=System.DateTime.Now.ToUniversalTime();
                    
                    while (true)
                    {
                        try
                        {
                            // The library is bound on the first pass and again after an error path
                            // freed it and cleared the delegates.
                            if (this.OpenCom == null)
                            {
                                LadeDLLFunktionen();
                            }
                            // Port, baud rate and converter come from PortSettings and are read
                            // anew on every pass.
                            this.priv_i16_ErrorCode = this.OpenCom.Invoke(
                            this.priv_i16_ComPort, //COM-Port
                            this.priv_i16_BaudRate, //4800 9600
                            this.priv_i16_PegelWandler); //"GRS-3000-3100-3105-3110"
                            if ((this.priv_i16_ErrorCode < 0) || (this.priv_i16_ErrorCode == -2)) //Treiberschnittstelle belegt oder nicht vorhanden
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("GALRERIO COM{0} nicht geöffnet, Fehlercode: {1}"), this.priv_i16_ComPort,this.priv_i16_ErrorCode),
                                    this.GetType(),
                                    System.Reflection.MethodInfo.GetCurrentMethod(),
                                    System.Diagnostics.EventLogEntryType.FailureAudit);

                                // While the port cannot be opened, one queued command per pass is
                                // taken and answered with the open error, so the queue still
                                // drains, at about one command per 0.9 s of waiting.
                                HintergrundProzesse.BefehlVonExtern LocalBefehl = null;
                                bool locktaken = false;
                                try
                                {
                                    System.Threading.Monitor.Enter(this.priv_ListeDerAbzuarbeitendenBefehle, ref locktaken);

                                    if (priv_ListeDerAbzuarbeitendenBefehle.Count > 0)
                                    {
                                        LocalBefehl = priv_ListeDerAbzuarbeitendenBefehle[0];
                                        priv_ListeDerAbzuarbeitendenBefehle.RemoveAt(0);
                                    }
                                    
                                }
                                finally
                                {
                                    if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerAbzuarbeitendenBefehle);
                                }

                                if (LocalBefehl != null)
                                {
                                    // The failure event carries the command's address, channel and
                                    // serial, the open error through StandardFehlerCodeErzeugen,
                                    // zero values and progress 100.
                                    this.evh_EASYBusFunktionBeendet.BeginInvoke(this,
										new EASYBusFunctionEventArgs(
										this.priv_str_SchnittstellenBezeichnung,
										LocalBefehl.Adresse,
										LocalBefehl.KanalNummer,
										"",
										LocalBefehl.SerienNummer,
										EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(LocalBefehl.SerienNummer)),
										LocalBefehl.EASYBusFunktion,
										EASYBus_Kommunikation.StandardFehlerCodeErzeugen(this.priv_i16_ErrorCode, this.priv_dbl_FloatWert),
										0.0,
										0,
										EASYBus_Kommunikation.StandardStatusCodeErzeugen(0),
										new TimeSpan(0),
										DateTime.Now.ToUniversalTime(),
										100,
                                        this.GetType()), null, null);
                                }

                                // Any open failure gives status Fehler, narrowed to
                                // GÖffnenFehlgeschlagen for -10, and is reported at once through
                                // the direct ProgressChanged call.
                                this.priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Fehler;

                                if (this.priv_i16_ErrorCode == -10) //serielle Schnittstelle nicht bereit
                                {
                                    this.priv_SchnittstellenStatus=KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.GÖffnenFehlgeschlagen;
                                }

                                this.ProgressChanged(null,null);
                            }
                        }
                        catch (Exception expException)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                        }
                        // Only a successful open enters the command phase; otherwise the else
                        // branch at the end waits and retries.
                        if (this.priv_i16_ErrorCode >= 0) //Wenn Schnittstelle geöffnet dann 
                        {
                            try
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("GALRERIO COM{0} geöffnet: {1}"), this.priv_i16_ComPort, this.priv_i16_ErrorCode),
                                    this.GetType(),
                                    System.Reflection.MethodInfo.GetCurrentMethod(),
                                    System.Diagnostics.EventLogEntryType.SuccessAudit);
                                // Restart and reset go to broadcast address 255 on every open and
                                // reopen; their return codes are not checked.
                                this.Transmit(
                                    255, //Broadcast Adresse
                                    EASYBus_Funktion.SensormodulNeustart,
                                    ref this.priv_i16_Priority,
                                    ref this.priv_dbl_FloatWert,
                                    ref this.priv_i32_IntegerValue);
                                this.Transmit(
                                    255, //Broadcast Adresse
                                    EASYBus_Funktion.Rücksetzen,
                                    ref this.priv_i16_Priority,
                                    ref this.priv_dbl_FloatWert,
                                    ref this.priv_i32_IntegerValue);

                                //Wartezeit
                                System.Threading.Thread.Sleep(5000);

                                this._b_PortGeöffnet =true ;

                                if (this.evh_SchnittstelleErfolgreichGeöffnet != null)
                                {
                                    this.evh_SchnittstelleErfolgreichGeöffnet.BeginInvoke(this, e, null, null);
                                    this.priv_SchnittstellenStatus=KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Ok;
                                }
                                // Applied after every open, so a reload of the library after an
                                // error still gets the configured extra delay.
                                this.SetAdditionalDelay.Invoke(this.priv_i32_AdditionalDelay);
                                // Set when an interface error ends the inner loop; the outer loop
                                // then reopens instead of leaving.
                                bool b_SchnittstelleNeuÖffnen = false;
                                // Each cycle waits up to 25 ms for the stop signal; a signal ends
                                // the inner loop and then the thread.
                                while (!this.priv_evh_ThreadBeenden.WaitOne(25))
                                {
                                    //Lokalisierung vom COM Prozess Thread nicht richtig eingestellt. Bei Änderung Anpassen
                                    if (Lokalisierung.Lokalisierung.Sprache != this.priv_Sprache)
                                    {
                                        Lokalisierung.Lokalisierung.Sprache = this.priv_Sprache;
                                    }
  
                                    //1. Prüfe ob eine Anfrage gesendet werden soll.

                                    HintergrundProzesse.BefehlVonExtern LocalBefehl = null;
                                    bool locktaken = false;
                                    try
                                    {
                                        // Only taking the head happens under the lock, so
                                        // BefehlHinzufügen and AlleBefehleEntfernen are blocked
                                        // just briefly; the command itself runs outside the lock.
                                        System.Threading.Monitor.Enter(this.priv_ListeDerAbzuarbeitendenBefehle, ref locktaken);

                                        if (priv_ListeDerAbzuarbeitendenBefehle.Count > 0)
                                        {
                                            LocalBefehl = priv_ListeDerAbzuarbeitendenBefehle[0];
                                            priv_ListeDerAbzuarbeitendenBefehle.RemoveAt(0);
                                        }

                                    }
                                    finally
                                    {
                                        if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerAbzuarbeitendenBefehle);

                                    }

                                    if (LocalBefehl != null)
                                    {
                                        // Per-command state: logger flag and error code cleared,
                                        // address starting at broadcast 255, and results zero
                                        // unless the command succeeds.
                                        this.priv_b_DasModulIstEinLogger = false;
                                        this.priv_i16_ErrorCode = 0; //Fehler Zurücksetzen
                                        // CurrentTime is the start for the transfer duration in
                                        // the result event; Messzeitpunkt is moved to just before
                                        // the function is sent.
                                        DateTime CurrentTime = System.DateTime.Now.ToUniversalTime();
                                        DateTime Messzeitpunkt = CurrentTime;

                                        short i16_KanalNummer=LocalBefehl.KanalNummer;
                                        this.priv_i16_Adresse = 255; //Broadcast Adresse
                                        int i32_Status = 0;
                                        double dbl_FloatWert = 0.0;
                                        int i32_IntegerValue = 0;
                                        int i32_SerienNummer = Convert.ToInt32(LocalBefehl.SerienNummer);
                                        string str_GerätesTyp=null;
                                        bool b_AdresseGesucht = false;
                                        

                                        //Schritt 1 Geräteadresse ermitteln falls erforerlich
                                        if ((LocalBefehl.Adresse < 0) || (LocalBefehl.Adresse == 255))
                                        {
                                            if (i32_SerienNummer != 0)
                                            {
                                                try
                                                {
                                                    // The type string is fetched before the search, so
                                                    // the result event can name the device even when the
                                                    // search fails.
                                                    EBGetType(i32_SerienNummer, out str_GerätesTyp);
                                                }
                                                catch (Exception expException)
                                                {
                                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException, false);
                                                }

                                                // Probes block starts 1, 11, 21 and onward until a
                                                // module reports the wanted serial or the address
                                                // passes 99.
                                                this.priv_i16_Adresse = 1;
                                                while ((this.priv_i32_IntegerValue != i32_SerienNummer) && (this.priv_i16_Adresse <= 99))
                                                {
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.SerienNummerLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                                    if (this.priv_i16_ErrorCode == 0)
                                                    {
                                                        // Found: move from the block's first address to the
                                                        // wanted channel. Example: serial found at 21 with
                                                        // KanalNummer 3 gives 21 + 2 = 23, and the loop ends
                                                        // because IntegerValue now equals the serial.
                                                        if (this.priv_i32_IntegerValue == i32_SerienNummer) //Sensor gefunden, Kanal dazu addieren
                                                        {
                                                            this.priv_i16_Adresse += (short)(LocalBefehl.KanalNummer - 1);
                                                        }
                                                        else //Bei 3200D wird z.B. die 11-20 belegt.
                                                        {
                                                            this.priv_i16_Adresse += 10;
                                                        }
                                                    }
                                                    else if (this.priv_i16_ErrorCode == -23) //Sensormodul schweigt Weiter schauen. 
                                                    {
                                                        this.priv_i16_Adresse += 10;
                                                    }
                                                    else
                                                    {
                                                        // Any other error is treated like -23, so the search
                                                        // goes on with the next block instead of stopping.
                                                        this.priv_i16_ErrorCode = -23; //Annahme Gerät schweigt
                                                        this.priv_i16_Adresse += 10;
                                                    }

                                                }
                                                // Example: no block from 1 to 91 reports the serial,
                                                // the address reaches 101, and the command fails
                                                // with -23.
                                                if (this.priv_i16_Adresse > 99) //Ausgang der While Schleife, da Kanal nicht gefunden wurde.
                                                {
                                                    this.priv_i16_ErrorCode = -23; //Annahme Gerät schweigt
                                                }
                                                b_AdresseGesucht = true;
                                            }
                                        }
                                        
                                        
                                        //Hole Seriennummer ein, sofern sie nicht gesetzt ist 
                                        if (!b_AdresseGesucht)
                                        {
                                            // No search took place: the command's address is used
                                            // as given.
                                            this.priv_i16_Adresse = (short)(LocalBefehl.Adresse);
                                            if (LocalBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen)
                                            {
                                                // Serial unknown but address known: the serial is
                                                // read from the first address of that ten-block into
                                                // the local i32_SerienNummer, e.g. 5 gives 0, 0,
                                                // then 1, and 47 gives 4, 40, then 41; the type
                                                // string follows on success. The command is then
                                                // sent to that first address.
                                                if (i32_SerienNummer == 0) //Seriennummer unbekannt aber Adresse bekannt
                                                {
	                                                this.priv_i16_Adresse = (short)(this.priv_i16_Adresse / 10); //Normiere auf Kanal 1, sprich: 31/10 = 3; 3*10=30;  30+1
	                                                this.priv_i16_Adresse = (short)(this.priv_i16_Adresse * 10);
	                                                this.priv_i16_Adresse = (short)(this.priv_i16_Adresse + 1);
                                                    this.priv_i16_ErrorCode = this.Transmit(
									                this.priv_i16_Adresse,
									                EASYBus_Funktion.SerienNummerLesen,
									                ref this.priv_i16_Priority,
									                ref this.priv_dbl_FloatWert,
									                ref i32_SerienNummer);
                                                    if (this.priv_i16_ErrorCode >= 0)
                                                    {
                                                        this.EBGetType(i32_SerienNummer, out str_GerätesTyp);
                                                    }
                                                }
                                            }
                                        }



                                        // The address search or the serial read may have left a
                                        // negative code; then nothing is sent and the event
                                        // reports that error.
                                        if (this.priv_i16_ErrorCode >= 0) //Erfolg der Adressensuche und des Seriennummerlesens
                                        {
                                            // Sets or clears one channel's bit in the display
                                            // value: the current value is read, bit KanalNummer
                                            // changed, and the new value written only when it
                                            // differs.
                                            if (LocalBefehl.EASYBusFunktion == EASYBus_Funktion.AnzeigewertSetzen)
                                            {
                                                this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigewertLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                                this.priv_i32_IntegerValue = LocalBefehl.IntegerValue;
                                                // Convert.ToInt16 rounds the read float to the
                                                // nearest integer, halves to even, e.g. 5.0 gives 5.
                                                int newValue = Convert.ToInt16(this.priv_dbl_FloatWert);
                                                if (LocalBefehl.FloatValue > 0.0)
                                                {
                                                    // Example: KanalNummer 2 and current value 1:
                                                    // FloatValue 1.0 gives 1 | 4 = 5; FloatValue 0.0 on
                                                    // a current value of 5 gives 5 & ~4 = 1.
                                                    newValue |= Convert.ToInt32(1 << Convert.ToInt16(LocalBefehl.KanalNummer));
                                                }
                                                else
                                                {
                                                    newValue &= ~(Convert.ToInt32(1 << Convert.ToInt16(LocalBefehl.KanalNummer)));
                                                }
                                                Messzeitpunkt = System.DateTime.Now.ToUniversalTime();
                                                // An unchanged value sends nothing, and the event
                                                // then reports the value just read.
                                                if (this.priv_dbl_FloatWert != newValue)
                                                {
                                                    this.priv_dbl_FloatWert = newValue;
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, LocalBefehl.EASYBusFunktion, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                                }
                                            }
                                            else if (LocalBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen)
                                            {
                                                // Every function other than SerienNummerLesen sends
                                                // the command's operands; SerienNummerLesen is
                                                // answered with the serial found or read above.
                                                Messzeitpunkt = System.DateTime.Now.ToUniversalTime();

                                                if (LocalBefehl.EASYBusFunktion != EASYBus_Funktion.AlarmVerzögerungSetzen)
                                                {
                                                    this.priv_i32_IntegerValue = LocalBefehl.IntegerValue;
                                                    this.priv_dbl_FloatWert = LocalBefehl.FloatValue;
                                                }
                                                else
                                                {
                                                    // For AlarmVerzögerungSetzen the integer operand is
                                                    // FloatValue rounded by Convert.ToInt32, halves to
                                                    // even: 2.5 gives 2, 3.5 gives 4.
                                                    this.priv_i32_IntegerValue = Convert.ToInt32(LocalBefehl.FloatValue);
                                                    this.priv_dbl_FloatWert = LocalBefehl.FloatValue;
                                                }
                                                this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, LocalBefehl.EASYBusFunktion, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                            }

                                            // Success path: the answer is copied to locals first
                                            // because the status read below writes into the same
                                            // fields.
                                            if ((this.priv_i16_ErrorCode >= 0) && (LocalBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen))
                                            {
                                                dbl_FloatWert = this.priv_dbl_FloatWert;
                                                i32_IntegerValue = this.priv_i32_IntegerValue;
                                                // A non-zero Priority from the last call triggers a
                                                // system status read; its integer becomes the
                                                // event's status, while a failed status read leaves
                                                // status 0 and its own error code in place.
                                                if (this.priv_i16_Priority != 0)
                                                {
                                                    this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.SystemstatusLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue); //Systemstatus lesen
                                                    if (this.priv_i16_ErrorCode >= 0)
                                                    {
                                                        i32_Status = this.priv_i32_IntegerValue;
                                                    }
                                                }


                                                //ist der Kanal -1 wenn nicht 
                                                if (LocalBefehl.KanalNummer < 0)
                                                {
                                                    // Channel unknown (negative KanalNummer): when bits
                                                    // 0x09000000 are both set in the serial, the channel
                                                    // comes from the display range maximum as
                                                    // round(sqrt(max + 1)), e.g. max 3 gives 2 and max 8
                                                    // gives 3.
                                                    if ((i32_SerienNummer & 0x09000000) == 0x09000000) //Mehrkanalmodul (siehe A0/A1 Protokoll)
                                                    {
                                                        this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMaxLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                                        if (this.priv_i16_ErrorCode >= 0)
                                                        {
                                                            i16_KanalNummer = Convert.ToInt16(Math.Sqrt(priv_dbl_FloatWert + 1));
                                                        }
                                                    }
                                                    else //Unbekanntes Modul
                                                    {
                                                        // Otherwise the channel count is read: 0 or more
                                                        // gives channel 1, a negative value n gives |n| + 1,
                                                        // e.g. -2 gives 3. A -38 answer is accepted as
                                                        // channel 1 and clears the error.
                                                        this.priv_i16_ErrorCode = this.Transmit(this.priv_i16_Adresse, EASYBus_Funktion.AnzahlDerKanälelLesen, ref this.priv_i16_Priority, ref this.priv_dbl_FloatWert, ref this.priv_i32_IntegerValue);
                                                        if (this.ErrorCode >= 0)
                                                        {
                                                            if (this.priv_i32_IntegerValue >= 0)
                                                            {
                                                                i16_KanalNummer = 1;
                                                            }
                                                            else
                                                            {
                                                                i16_KanalNummer = Convert.ToInt16(Math.Abs(this.priv_i32_IntegerValue) + 1);
                                                            }
                                                        }
                                                        else if (this.ErrorCode == -38) //FehlerK06_Meldung: AnzeigeEinheit war Falsch
                                                        {
                                                            i16_KanalNummer = 1;
                                                            this.priv_i16_ErrorCode = 0;
                                                        }



                                                    }
                                                }
                                            }
                                        }
                                        // These codes mean the interface itself failed: the port
                                        // is closed, the library freed and the inner loop left
                                        // with a reopen pending. No result event is raised for
                                        // this command.
                                        if
                                            (
                                                //Treiberschnittstelle belegt oder nicht vorhanden: -2, Serielle Schnittstelle schon belegt: -3
                                                this.priv_i16_ErrorCode == -2 ||
                                                this.priv_i16_ErrorCode == -3 ||
                                                //Pegelwandler nicht gefunden oder gesteckt: -10, Interface Kommunikationsfehler: -21, Interface antwortet nicht: -27
                                                this.priv_i16_ErrorCode == -10 ||
                                                this.priv_i16_ErrorCode == -21 ||
                                                this.priv_i16_ErrorCode == -27 ||
                                                //PC Interface antwortet nicht: -22, FlashEEProm Fehler: -62
                                                this.priv_i16_ErrorCode == -22 ||
                                                this.priv_i16_ErrorCode == -62
                                            )
                                        {
                                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("COM{0} schließen, Fehlercode: {1}"), this.priv_i16_ComPort, this.priv_i16_ErrorCode),
                                                this.GetType(),
                                                System.Reflection.MethodInfo.GetCurrentMethod(),
                                                System.Diagnostics.EventLogEntryType.Warning);
                                            try
                                            {
                                                // CloseCom's own return replaces the error code; if
                                                // closing throws, the code becomes -62.
                                                this.priv_i16_ErrorCode = this.CloseCom.Invoke();
                                                this.priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Gestoppt;
                                                EntLadeDLLFunktionen();
                                            }
                                            catch
                                            {
                                                this.priv_i16_ErrorCode = -62; //Cannot Close Com 
                                            }
                                            b_SchnittstelleNeuÖffnen = true;
                                            break;
                                        }
                                        // The result event is raised only when a handler is
                                        // attached, asynchronously, with the duration measured
                                        // from CurrentTime.
                                        if (this.evh_EASYBusFunktionBeendet != null)
                                        {
                                            TimeSpan UebertragungsDauer = System.DateTime.Now.ToUniversalTime() - CurrentTime;

                                            if ((LocalBefehl.EASYBusFunktion == EASYBus_Funktion.AlarmVerzögerungSetzen) ||
                                                (LocalBefehl.EASYBusFunktion == EASYBus_Funktion.AlarmverzögerungLesen))//Achtung: Alarmverzögerung FloatValue ist die Aktualisierungsrate. IntegerValue wird nicht produziert
                                            {
                                                this.evh_EASYBusFunktionBeendet.BeginInvoke(this,
                                                    new EASYBusFunctionEventArgs(
                                                    this.priv_str_SchnittstellenBezeichnung,
                                                    priv_i16_Adresse,
                                                    i16_KanalNummer,
                                                    str_GerätesTyp,
                                                    i32_SerienNummer,
                                                    EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(i32_SerienNummer)),
                                                    LocalBefehl.EASYBusFunktion,
                                                    EASYBus_Kommunikation.StandardFehlerCodeErzeugen(this.priv_i16_ErrorCode, this.priv_dbl_FloatWert),
                                                    Convert.ToDouble(i32_IntegerValue),
                                                    i32_IntegerValue,
                                                    EASYBus_Kommunikation.StandardStatusCodeErzeugen(i32_Status),
                                                    UebertragungsDauer,
                                                    Messzeitpunkt,
                                                    100,
                                                    this.GetType()), null, null);
                                            }
                                            else
                                            {
                                                // Other functions report the copied float and
                                                // integer answers; after a failed command both stay
                                                // 0.
                                                this.evh_EASYBusFunktionBeendet.BeginInvoke(this,
                                                    new EASYBusFunctionEventArgs(
                                                    this.priv_str_SchnittstellenBezeichnung,
                                                    priv_i16_Adresse,
                                                    i16_KanalNummer,
                                                    str_GerätesTyp,
                                                    i32_SerienNummer,
                                                    EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(i32_SerienNummer)),
                                                    LocalBefehl.EASYBusFunktion,
                                                    EASYBus_Kommunikation.StandardFehlerCodeErzeugen(this.priv_i16_ErrorCode, this.priv_dbl_FloatWert),
                                                    dbl_FloatWert,
                                                    i32_IntegerValue,
                                                    EASYBus_Kommunikation.StandardStatusCodeErzeugen(i32_Status),
                                                    UebertragungsDauer,
                                                    Messzeitpunkt,
                                                    100,
                                                    this.GetType()), null, null);
                                            }                                             
                                        }
                                        
                                    }

                                    else
                                    {
                                        // Idle path: with no command a cycle takes about 75 ms (25
                                        // ms on the wait handle plus two 25 ms sleeps), one sleep
                                        // less if a command arrived meanwhile. The Count here is
                                        // read without the lock and only chooses the pause.
                                        System.Threading.Thread.Sleep(25); //Rechne Prozessortechnisch etwas, ist aber schnell genug.
                                        if (this.priv_ListeDerAbzuarbeitendenBefehle.Count == 0)
                                        {
                                            System.Threading.Thread.Sleep(25); //Gebe genug Thread Slots frei, wenn die Aktiven Kanäle abgeschlossen wurden.
                                        }
                                    }
                                    // Sleep(0) hands the rest of the time slice to other ready
                                    // threads.
                                    System.Threading.Thread.Sleep(0);
									System.Threading.Thread.Sleep(0);
                                }
                                // An interface error goes back to the top of the outer loop, which
                                // reloads the library because OpenCom was cleared.
                                if (b_SchnittstelleNeuÖffnen)
                                {
                                    continue;
                                }
                                //Ausgang des Threads
                                this.priv_i16_ErrorCode=this.CloseCom.Invoke();
                                // Normal stop: the close code becomes the worker result and
                                // Gestoppt is reported before the outer loop is left.
                                e.Result=this.priv_i16_ErrorCode;
                                this.priv_SchnittstellenStatus=KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Gestoppt;
                                this.ProgressChanged(null,null);
                                this._b_PortGeöffnet = false;
                                break;
                            }
                            catch (Exception expException)
                            {
                                // Any exception in the command phase: log, close, free the library
                                // and report Gestoppt, then continue the outer loop to reopen.
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);

                                //Setze Wert entsprechend
                                try
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("COM{0} schließen, Fehlercode: {1}"), this.priv_i16_ComPort, this.priv_i16_ErrorCode),
                                        this.GetType(),
                                        System.Reflection.MethodInfo.GetCurrentMethod(),
                                        System.Diagnostics.EventLogEntryType.Warning);
                                    this.priv_i16_ErrorCode = this.CloseCom.Invoke();
                                    EntLadeDLLFunktionen();
                                    e.Result = this.priv_i16_ErrorCode;
                                    this.priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Gestoppt;
                                    this.ProgressChanged(null, null);
                                }
                                catch (Exception expException2)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException2);

                                }
                                this._b_PortGeöffnet = false;
                                // Continuing reopens the port; the outer loop is left only through
                                // the stop signal.
                                continue;

                            }

                        }
                        else
                        {
                            //Warte 0,5 Sekunden auf das Ereigniss, dass der Thread beendet werden soll. Sonst nach einer Pause erneut öffnen.
                            if (this.priv_evh_ThreadBeenden.WaitOne(500))
                            {
                                // A stop signal within 500 ms ends the thread; otherwise the port
                                // is tried again after another 400 ms, so retries come about every
                                // 0.9 s.
                                break;
                            }
                            Thread.Sleep(400);
                        }
                    }

                    // After the loop the port is closed once more and Gestoppt reported; e.Cancel
                    // mirrors ProzessAbbrechen.
                    this.CloseCom.Invoke();
                    this.priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Gestoppt;
                    ProgressChanged(null, null);
                    e.Cancel=this.priv_b_ProzessAbrechen;
                    e.Result=this.priv_i16_ErrorCode;
                }
                catch (Exception expException)
                {
                    // Outer catch: the exception object becomes e.Result and the error code -67.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(),expException, false);
                    this.CloseCom.Invoke();
                    this.EntLadeDLLFunktionen();
                    this.priv_i16_ErrorCode = -67;
                    e.Cancel=this.priv_b_ProzessAbrechen;
                    e.Result=expException;
                }

                // Final log entry, written on every exit path, with the last error code.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format(("GALRERIO Thread beendet, Fehlercode: {1}"), this.priv_i16_ComPort,this.priv_i16_ErrorCode),
                    this.GetType(),
                    System.Reflection.MethodInfo.GetCurrentMethod(),
                    System.Diagnostics.EventLogEntryType.Warning);
            }



			/// <summary>
			/// evh_ProcessFinished, evh_SchnittstelleErfolgreichGeöffnet and
			/// evh_EASYBusFunktionBeendet are raised in this class through BeginInvoke, so their
			/// handlers run on pool threads.
			/// </summary>
			public event System.EventHandler evh_ProcessFinished;
			public event System.EventHandler evh_SchnittstelleErfolgreichGeöffnet;
			public event System.EventHandler evh_SchnittstelleWurdeEntfernt;
			public event System.EventHandler evh_SchnittstelleErfolgreichHinzugefügt;
			public event EASYBusFunctionReturnHandler evh_EASYBusFunktionBeendet;

			/// <summary>
			/// Starts the worker only if PortSettings supplied a converter of 0 or more, a port
			/// above 0 and at least 4800 baud; e.g. "COM4", 9600 and converter 0 start, while the
			/// defaults of -1 are refused with ProcessFinished true.
			/// </summary>
			public Boolean StartProcessInBackground()
			{
				if ((this.priv_i16_PegelWandler > -1) 
					&& (this.priv_i16_ComPort > 0) 
					&& (this.priv_i16_BaudRate >= 4800))
				{
                    this.priv_evh_ThreadBeenden.Reset();

					this.priv_b_ProzessAbrechen=false;
					// The flags are set here, before the worker runs, so ProcessRunning is already
					// true when this method returns.
					this.priv_b_ProcessRunning=true;
					this.priv_b_ProcessFinished=false;
					this.priv_i16_Adresse=0;
					this.bgw.RunWorkerAsync();
					return (true);
				}
				else
				{
					this.priv_b_ProcessRunning=false;
					this.priv_b_ProcessFinished=true;
					return (false);
				}
			}

			/// <summary>
			/// Only stores values; they take effect at the next open, which for a running worker
			/// happens after an interface error. The port number is parsed from the name, e.g.
			/// "COM4" gives 4, and a name with no number throws FormatException from
			/// Convert.ToInt16.
			/// </summary>
			public void PortSettings(
                string in_str_ComputerBezeichnung,
                string in_str_SchnittstellenBezeichnung,//Eingang "COM4"
                Int16 in_i16_BaudRate,
                Int16 in_i16_ConverterType,
                Int32 in_i32_AdditionalDelay)
			{
                this.priv_str_ComputerBezeichnung = in_str_ComputerBezeichnung;
				this.priv_i16_BaudRate=in_i16_BaudRate;
				this.priv_str_SchnittstellenBezeichnung=in_str_SchnittstellenBezeichnung;
				this.priv_i16_ComPort=Convert.ToInt16(in_str_SchnittstellenBezeichnung.Replace("COM",""));
				this.priv_i16_PegelWandler=in_i16_ConverterType;
                this.priv_i32_AdditionalDelay = in_i32_AdditionalDelay;
			}			

			/// <summary>
			/// Drops every pending command under the queue lock; a command the worker has already
			/// taken still runs. Always returns true.
			/// </summary>
			public Boolean AlleBefehleEntfernen()
			{
                bool locktaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.priv_ListeDerAbzuarbeitendenBefehle, ref locktaken);
                    priv_ListeDerAbzuarbeitendenBefehle.Clear();

                }
                finally
                {
                    if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerAbzuarbeitendenBefehle);

                }
                return (true);
			}



			public Boolean ProcessFinished
			{
				get
				{
					return (this.priv_b_ProcessFinished);
				}
			}

			public Boolean ProcessRunning
			{
				get
				{
					return (this.priv_b_ProcessRunning);
				}
			}

			/// <summary>
			/// Last code written by the worker thread; read without synchronisation.
			/// </summary>
			public short ErrorCode
			{
				get
				{
					return (this.priv_i16_ErrorCode);
				}
			}

            //Gemessener Zeitraum seit dem letzten Start bis zur Stop Kommunikation
            public TimeSpan ÜbertragungsDauer
            {
                get
                {
                    // Before the first run ends, the end time is still default(DateTime), so the
                    // result is negative.
                    return (this.priv_dt_ZeitpunktEnde - this.priv_dt_ZeitpunktStart);
                }
            }

			/// <summary>
			/// Any assigned value, true or false, requests the stop: the setter signals the wait
			/// handle that DoWork polls.
			/// </summary>
			public Boolean ProzessBeenden
			{
				set
				{
					this.priv_b_ProzessBeenden=true;
                    this.priv_evh_ThreadBeenden.Set(); //Beende
				}
			}

			/// <summary>
			/// Only sets the flag that DoWork passes out as e.Cancel; the loop itself stops through
			/// ProzessBeenden.
			/// </summary>
			public Boolean ProzessAbbrechen
			{
				set
				{
					this.priv_b_ProzessAbrechen=true;
				}
			}

			

			/// <summary>
			/// List.Remove takes out the first equal entry and returns false when there is none.
			/// </summary>
			public Boolean KanalEntfernen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
			{
                bool locktaken = false;
                Boolean ReturnValue; 
                try
                {
                    System.Threading.Monitor.Enter(this.priv_ListeDerZuÜberwachendenKanäle, ref locktaken);
                    ReturnValue=this.priv_ListeDerZuÜberwachendenKanäle.Remove(in_Kanal);
                }
                finally
                {
                    if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerZuÜberwachendenKanäle);
                }
                return ReturnValue;
			}

			/// <summary>
			/// Duplicates are allowed; the finally block releases the lock even on the return
			/// inside try.
			/// </summary>
			public Boolean KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
			{
                bool locktaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.priv_ListeDerZuÜberwachendenKanäle, ref locktaken);
                    this.priv_ListeDerZuÜberwachendenKanäle.Add(in_Kanal);
                    return (true);
                }
                finally
                {
                    if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerZuÜberwachendenKanäle);

                }
            }

            /// <summary>
            /// Skips the new command when its serialized content equals the last queued one, so a
            /// caller repeating the same request does not flood the queue; equal commands further
            /// back do not block it. Above 100 pending commands a warning is logged but the command
            /// is still queued. If the comparison throws, the exception is logged and the command
            /// is not added.
            /// </summary>
            public void BefehlHinzufügen(BefehlVonExtern in_BefehlVonExtern)
            {
                bool locktaken = false;
                try
                {
                    // The queue is read and extended under its lock, as the worker removes its head.
                    System.Threading.Monitor.Enter(this.priv_ListeDerAbzuarbeitendenBefehle, ref locktaken);
                    long NumberOfCommands = priv_ListeDerAbzuarbeitendenBefehle.Count;
                    if (NumberOfCommands > 0)
                    {
                        // Example: with a queue holding read A then read B, a new read B equals
                        // the tail and is dropped, while a new read A is compared only with read B
                        // and is added.
                        if (VergleicheObjektInhalte(priv_ListeDerAbzuarbeitendenBefehle[priv_ListeDerAbzuarbeitendenBefehle.Count - 1], in_BefehlVonExtern))
                        {
                            return;
                        }
                        else if (NumberOfCommands > 100)
                        {
                            // The warning repeats for every accepted command while more than 100
                            // are pending.
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("Anzahl der Vorhandenen Befehle ist sehr gross: " + NumberOfCommands.ToString(), this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.Warning);
                        }
                    }
                    priv_ListeDerAbzuarbeitendenBefehle.Add(in_BefehlVonExtern);
                }
                catch (Exception expException)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), expException);
                }
                finally
                {
                    if (locktaken) System.Threading.Monitor.Exit(this.priv_ListeDerAbzuarbeitendenBefehle);
                }
            }
    /// <summary>
    /// Vergleiche ob zwei Object den gleichen Inhalt haben (Softgrenzen alles wird verglichen). Trotz Faultproof erhoffte höhere Performance
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
            public static bool VergleicheObjektInhalte(
                Object a,
                Object b)
            {
                //Objekt leer? Sind es die gleichen Objekte? Haben sie den selben Typ?
                if ((a == null) && (b == null))
                {
                    return true;
                }
                if ((a == null) || (b == null))
                {
                    return false;
                }
                
                // Both objects are written with BinaryFormatter into separate streams and the byte
                // arrays compared one by one. The serialized form holds type and field values, so
                // two BefehlVonExtern with equal fields compare equal, while a type not marked
                // Serializable makes Serialize throw SerializationException.
                int i32_Counter;
                System.IO.MemoryStream ms,ms2 = new System.IO.MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter;
                ms = new System.IO.MemoryStream();
                formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, a);
                formatter.Serialize(ms2, b);
                byte[] aBA = ms.ToArray();
                byte[] bBA = ms2.ToArray();
                // A length difference means different content without looking at any byte.
                if (aBA.Length == bBA.Length)
                {
                    for (i32_Counter = 0; i32_Counter < aBA.Length; i32_Counter++)
                    {
                        if (aBA[i32_Counter].Equals(bBA[i32_Counter]) == false)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true; //Inhalte sind gleich

            }//VergleicheObjektInhalte

            public long AnzahlDerVorhandenenBefehle
            {
                get
                {
                    // Read without the queue lock, so the count can be outdated by the time it is
                    // used.
                    long i32_NumberOfCommands = this.priv_ListeDerAbzuarbeitendenBefehle.Count;
                    return (i32_NumberOfCommands);
                }
            }

        }

        /// <summary>
        /// Signature for evh_EASYBusFunktionBeendet handlers.
        /// </summary>
        public delegate void EASYBusFunctionReturnHandler(
             object sender,
             EASYBusFunctionEventArgs e);


		/// <summary>
		/// Result of one command: adds address, function, float and integer answers, status and
		/// error codes, device type and transfer string to the common fields the base class
		/// receives from the same constructor call.
		/// </summary>
		public sealed class EASYBusFunctionEventArgs : KommunikationShared.ModulBaseEventArgs
        {
			private double priv_dbl_FloatWert;
            
			private int priv_i32_IntegerValue;
			private long priv_i64_StatusMeldung;
			private long priv_i64_FehlerMeldung;
			private short priv_i16_Adresse;
            private string priv_str_GeräteType;
            private string priv_str_ÜbergabeString;
			private EASYBus_Funktion priv_EASYBusFunktion;
			#region "Properties"

			public double FloatValue
			{
				get
				{
					return (this.priv_dbl_FloatWert);
				}
			}

			public int IntegerValue
			{
				get
				{
					return (this.priv_i32_IntegerValue);
				}
			}

			public long StatusMeldung
			{
				get
				{
					return (this.priv_i64_StatusMeldung);
				}
			}

			public long FehlerMeldung
			{
				get
				{
					return (this.priv_i64_FehlerMeldung);
				}
			}	

			public short Adresse
			{
				get
				{
					return (this.priv_i16_Adresse);
				}
			}			

			public EASYBus_Funktion EASYBusFunktion
			{
				get
				{
					return (this.priv_EASYBusFunktion);
				}
			}

            public String GeräteType
            {
                get
                {
                    return (this.priv_str_GeräteType);
                }
            }

            public String ÜbergabeString
            {
                get
                {
                    return (this.priv_str_ÜbergabeString);
                }
            }

			#endregion

			#region "Constructors"

            /// <summary>
            /// Overload with a transfer string and no device type, which stays null.
            /// </summary>
            public EASYBusFunctionEventArgs(
                String in_str_SchnittstellenBezeichnung,
				short in_i16_Adresse,
				short in_i16_KanalNummer,
				decimal in_dec_SerienNummer,
                String in_str_Identifikation,
                String in_str_ÜbergabeString,
				EASYBus_Funktion in_EASYBusFunktion,
				long in_i64_FehlerMeldung,
				double in_dbl_FloatWert,
				int in_i32_IntegerValue,
				long in_i64_StatusMeldung,
                TimeSpan in_ÜbertragungsDauer,
                DateTime in_Messzeitpunkt,
                double in_dbl_Fortschritt,
                Type in_PluginType)
                : base(in_str_SchnittstellenBezeichnung,
                in_dec_SerienNummer,
                in_i64_FehlerMeldung,
                in_str_Identifikation,
                in_i16_KanalNummer,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType)
			{
                this.InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung,
                in_i16_Adresse,
                in_i16_KanalNummer,
                null,
                in_dec_SerienNummer,
                in_str_Identifikation,
                in_str_ÜbergabeString,
                in_EASYBusFunktion,
                in_i64_FehlerMeldung,
                in_dbl_FloatWert,
                in_i32_IntegerValue,
                in_i64_StatusMeldung,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType);
			}


            /// <summary>
            /// Overload the connection worker uses: device type but no transfer string; the serial
            /// text passed as in_str_Identifikation goes to the base class.
            /// </summary>
            public EASYBusFunctionEventArgs(
                String in_str_SchnittstellenBezeichnung,
                short in_i16_Adresse,
                short in_i16_KanalNummer,
                String in_str_GeräteType,
                decimal in_dec_SerienNummer,
                String in_str_Identifikation,
                EASYBus_Funktion in_EASYBusFunktion,
                long in_i64_FehlerMeldung,
                double in_dbl_FloatWert,
                int in_i32_IntegerValue,
                long in_i64_StatusMeldung,
                TimeSpan in_ÜbertragungsDauer,
                DateTime in_Messzeitpunkt,
                double in_dbl_Fortschritt,
                Type in_PluginType)
                : base(in_str_SchnittstellenBezeichnung,
                in_dec_SerienNummer,
                in_i64_FehlerMeldung,
                in_str_Identifikation,
                in_i16_KanalNummer,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType)
            {
                this.InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung,
                in_i16_Adresse,
                in_i16_KanalNummer,
                in_str_GeräteType,
                in_dec_SerienNummer,
                in_str_Identifikation,
                null,
                in_EASYBusFunktion,
                in_i64_FehlerMeldung,
                in_dbl_FloatWert,
                in_i32_IntegerValue,
                in_i64_StatusMeldung,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType);
            }


            /// <summary>
            /// Neither device type nor transfer string; both stay null.
            /// </summary>
            public EASYBusFunctionEventArgs(
                String in_str_SchnittstellenBezeichnung,
                short in_i16_Adresse,
                short in_i16_KanalNummer,
                decimal in_dec_SerienNummer,
                String in_str_Identifikation,
                EASYBus_Funktion in_EASYBusFunktion,
                long in_i64_FehlerMeldung,
                double in_dbl_FloatWert,
                int in_i32_IntegerValue,
                long in_i64_StatusMeldung,
                TimeSpan in_ÜbertragungsDauer,
                DateTime in_Messzeitpunkt,
                double in_dbl_Fortschritt,
                Type in_PluginType)
                : base(in_str_SchnittstellenBezeichnung,
                in_dec_SerienNummer,
                in_i64_FehlerMeldung,
                in_str_Identifikation,
                in_i16_KanalNummer,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType)
            {
                this.InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung,
                in_i16_Adresse,
                in_i16_KanalNummer,
                null,
                in_dec_SerienNummer,
                in_str_Identifikation,
                null,
                in_EASYBusFunktion,
                in_i64_FehlerMeldung,
                in_dbl_FloatWert,
                in_i32_IntegerValue,
                in_i64_StatusMeldung,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType);
            }

            /// <summary>
            /// Takes every value; the other overloads forward null for the string they lack.
            /// </summary>
            public EASYBusFunctionEventArgs(
                String in_str_SchnittstellenBezeichnung,
                short in_i16_Adresse,
                short in_i16_KanalNummer,
                String in_str_GeräteType,
                decimal in_dec_SerienNummer,
                String in_str_Identifikation,
                String in_str_ÜbergabeString,
                EASYBus_Funktion in_EASYBusFunktion,
                long in_i64_FehlerMeldung,
                double in_dbl_FloatWert,
                int in_i32_IntegerValue,
                long in_i64_StatusMeldung,
                TimeSpan in_ÜbertragungsDauer,
                DateTime in_Messzeitpunkt,
                double in_dbl_Fortschritt,
                Type in_PluginType)
                : base(in_str_SchnittstellenBezeichnung,
                in_dec_SerienNummer,
                in_i64_FehlerMeldung,
                in_str_Identifikation,
                in_i16_KanalNummer,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType)
            {
                this.InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung,
                in_i16_Adresse,
                in_i16_KanalNummer,
                in_str_GeräteType,
                in_dec_SerienNummer,
                in_str_Identifikation,
                in_str_ÜbergabeString,
                in_EASYBusFunktion,
                in_i64_FehlerMeldung,
                in_dbl_FloatWert,
                in_i32_IntegerValue,
                in_i64_StatusMeldung,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType);
            }

            /// <summary>
            /// Stores only the eight values this class exposes; interface name, channel, serial,
            /// identification, duration, time, progress and type are accepted but not stored here,
            /// since the constructors already pass them to the base class.
            /// </summary>
            private void InitializeEASYBusFunctionEventArgs(
                String in_str_SchnittstellenBezeichnung,
                short in_i16_Adresse,
                short in_i16_KanalNummer,
                String in_str_GeräteType,
                decimal in_dec_SerienNummer,
                String in_str_Identifikation,
                String in_str_ÜbergabeString,
                EASYBus_Funktion in_EASYBusFunktion,
                long in_i64_FehlerMeldung,
                double in_dbl_FloatWert,
                int in_i32_IntegerValue,
                long in_i64_StatusMeldung,
                TimeSpan in_ÜbertragungsDauer,
                DateTime in_Messzeitpunkt,
                double in_dbl_Fortschritt,
                Type in_PluginType)
			{
				this.priv_i16_Adresse=in_i16_Adresse;
                this.priv_EASYBusFunktion=in_EASYBusFunktion;
                this.priv_dbl_FloatWert=in_dbl_FloatWert;
                this.priv_i64_FehlerMeldung=in_i64_FehlerMeldung;
                this.priv_i32_IntegerValue=in_i32_IntegerValue;
                this.priv_i64_StatusMeldung=in_i64_StatusMeldung;
                this.priv_str_GeräteType=in_str_GeräteType;
                this.priv_str_ÜbergabeString=in_str_ÜbergabeString;
			}

			#endregion
		}

    }
}
