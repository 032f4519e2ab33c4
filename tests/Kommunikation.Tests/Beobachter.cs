/*
 * Loads one communication plug-in from the Plugins folder beside the test assembly and records
 * every event it raises, in arrival order, in a single list. Plug-in threads append to the list
 * through Merken under a lock and pulse it. Test threads take snapshots with Alle, clear the list
 * with Vergessen, or block in Warten until a matching event arrives. Einrichten brings the
 * interface to the end of its own settings search and then clears the list, so tests start from an
 * empty record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using KommunikationShared;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;

namespace Kommunikation.Tests
{
    /// <summary>
    /// Lädt ein Kommunikations-Plug-in wie der Datensammler aus Plugins/ und sammelt alle seine Ereignisse.
    /// </summary>
    internal sealed class Beobachter
    {
        /// <summary>
        /// The plug-in instance; its events are all subscribed in the constructor before any test
        /// call, so no early event is lost.
        /// </summary>
        public readonly iKommunikation Plugin;
        /// <summary>
        /// Shared between plug-in threads and test threads; every access locks on this list, and
        /// Warten also uses it as the monitor to wait on.
        /// </summary>
        private readonly List<EventArgs> priv_Ereignisse = new List<EventArgs>();

        public Beobachter(string in_str_Plugin)
        {
            // CodeBase is a URI, so LocalPath turns it into a file path before the directory is
            // taken.
            string str_Ordner = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Beobachter).Assembly.CodeBase).LocalPath), "Plugins");
            // Single throws unless exactly one type qualifies; the comparison requires the very
            // iKommunikation type the tests reference, not just one with the same name.
            Type i_Typ = Assembly.LoadFile(Path.Combine(str_Ordner, in_str_Plugin + ".dll")).GetTypes()
                .Single(t => t.GetInterface(typeof(iKommunikation).Name) == typeof(iKommunikation));
            // Requires a public parameterless constructor on the plug-in type.
            Plugin = (iKommunikation)Activator.CreateInstance(i_Typ);
            Plugin.evh_SchnittstelleGefunden += (s, e) => Merken(e);
            Plugin.evh_SchnittstellenStatusGeändert += (s, e) => Merken(e);
            Plugin.evh_ModulGefunden += (s, e) => Merken(e);
            Plugin.evh_SchaltModulGefunden += (s, e) => Merken(e);
            Plugin.evh_KanalGefunden += (s, e) => Merken(e);
            Plugin.evh_ModulSucheBeendet += (s, e) => Merken(e);
            Plugin.evh_WertAngekommen += (s, e) => Merken(e);
            Plugin.evh_AufzeichnungsThreadBeendet += (s, e) => Merken(e);
        }

        private void Merken(EventArgs e)
        {
            lock (priv_Ereignisse)
            {
                priv_Ereignisse.Add(e);
                // Wakes every thread blocked in Warten so it re-checks its condition against the
                // new entry.
                Monitor.PulseAll(priv_Ereignisse);
            }
        }

        /// <summary>
        /// Returns a copy filtered by type, so callers can enumerate it while plug-in threads keep
        /// adding.
        /// </summary>
        public List<T> Alle<T>() where T : EventArgs
        {
            lock (priv_Ereignisse)
                return priv_Ereignisse.OfType<T>().ToList();
        }

        /// <summary>
        /// Later Warten and Alle calls then see only events raised after this point.
        /// </summary>
        public void Vergessen()
        {
            lock (priv_Ereignisse)
                priv_Ereignisse.Clear();
        }

        /// <summary>
        /// Wartet auf ein Ereignis, das die Bedingung erfüllt
        /// </summary>
        public T Warten<T>(Func<T, bool> in_Bedingung, int in_i32_Sekunden = 30) where T : EventArgs
        {
            // The deadline is fixed once, so repeated wake-ups do not extend the total wait beyond
            // in_i32_Sekunden.
            DateTime dt_Ende = DateTime.UtcNow.AddSeconds(in_i32_Sekunden);
            lock (priv_Ereignisse)
            {
                while (true)
                {
                    // Searches the whole list, including events raised before the call, so an
                    // earlier match returns at once; Vergessen beforehand limits the search to new
                    // events.
                    T e = priv_Ereignisse.OfType<T>().FirstOrDefault(in_Bedingung);
                    if (e != null)
                        return e;
                    TimeSpan ts_Rest = dt_Ende - DateTime.UtcNow;
                    // Fails the test with "kein" plus the type name once the deadline has passed
                    // without a match.
                    Assert.True(ts_Rest > TimeSpan.Zero, "kein " + typeof(T).Name);
                    // Releases the lock while waiting, so Merken can add; the wait ends on a pulse
                    // or when the remaining time runs out.
                    Monitor.Wait(priv_Ereignisse, ts_Rest);
                }
            }
        }

        public void StatusAbwarten(Schnittstelle.Status in_Status, int in_i32_Sekunden = 30)
        {
            Warten<SchnittstellenStatusGeändertEventArgs>(e => e.SchnittstellenStatus == in_Status, in_i32_Sekunden);
        }

        /// <summary>
        /// Schnittstelle benennen und den Pegelwandler am Port des Bus-Stellvertreters ermitteln lassen
        /// </summary>
        public void Einrichten()
        {
            // Names the interface before the search; StatusAbwarten then blocks up to 30 s for
            // SucheBeendet.
            Plugin.SchnittstellenIdentifikation("COM1", "Prüfrechner");
            Plugin.SchnittstellenEinstellungenSelbstständigErmitteln();
            StatusAbwarten(Schnittstelle.Status.SucheBeendet);
            Vergessen();
        }

        #region Bus

        /// <summary>
        /// Liest einen Wert unter einer Busadresse direkt am Bus, über denselben Lader wie das Plug-in
        /// </summary>
        public double AmBusLesen(short in_i16_Pegelwandler, short in_i16_Adresse, short in_i16_Code)
        {
            // Passes the plug-in's assembly so the bus read goes through the same loader the
            // plug-in uses.
            return Gemeinsam.Bus.Lesen(Plugin.GetType().Assembly, in_i16_Pegelwandler, in_i16_Adresse, in_i16_Code);
        }

        #endregion
    }
}
