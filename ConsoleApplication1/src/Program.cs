/*
 * Console tool that creates or deletes a Windows event log source, and then may delete its event
 * log, from three slash-prefixed arguments. It reports each step in German and ends with a
 * distinct exit code for each outcome. Create ends with 1, delete with 2, a log that still has
 * entries with -3, bad arguments with -2 and any exception with -1.
 */
using System;
using System.Diagnostics;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main( string[] args )
        {
            try
            {
                Console.Clear();
                // Fewer than three arguments, or a split that does not give exactly three parts,
                // falls through to the usage text and exit -2.
                if ( args != null && args.Length >= 3 )
                {
                    // The arguments are joined with spaces and then split on '/', so a name that
                    // contains spaces can span several arguments. For example, /false /My Source
                    // /Application becomes "false ", "My Source ", "Application ".
                    string allargs = "";
                    foreach ( string arg in args )
                    {
                        allargs += arg + " ";
                    }
                    // Drops the leading '/' so the split yields no empty first part.
                    allargs = allargs.Remove( 0, 1 );
                    string[] arrargs = allargs.Split( '/' );
                    if ( arrargs.Length == 3 )
                    {
                        // Each part ends with the space added by the join, so its last character
                        // is removed. Text other than true or false makes Convert.ToBoolean throw,
                        // which leads to exit -1.
                        bool delete_source = Convert.ToBoolean( arrargs[0].Remove( arrargs[0].Length - 1 ) );
                        string source_name = arrargs[1].Remove( arrargs[1].Length - 1 );
                        string log_name = arrargs[2].Remove( arrargs[2].Length - 1 );
                        if ( delete_source == false ) //add resource
                        {
                            Console.WriteLine( String.Format( "Es wird versucht die Ereignisquelle {0} im Ereignisprotokoll {1} zu erstellen", source_name, log_name ) );
                            // Creation is attempted unless both the log and the source already
                            // exist. Otherwise only a notice and a beep follow.
                            if ( EventLog.Exists( log_name ) == false || EventLog.SourceExists( source_name ) == false )
                            {
                                EventSourceCreationData sourcedata = new EventSourceCreationData( source_name, log_name );
                                EventLog.CreateEventSource( sourcedata );
                                Console.WriteLine( String.Format( "Ereignisquelle {0} im Ereignisprotokoll {1} wurde erstellt", source_name, log_name ) );
                            }
                            else
                            {
                                Console.WriteLine( String.Format( "Ereignisquelle {0} im Ereignisprotokoll {1} existierte bereits", source_name, log_name ) );
                                Console.Beep();
                            }
                            // Both the created and the already-existing outcome end with exit code
                            // 1.
                            System.Environment.Exit( 1 );
                        }
                        else
                        {
                            Console.WriteLine( String.Format( "Es wird versucht die Ereignisquelle {0} im Ereignisprotokoll {1} zu löschen", source_name, log_name ) );
                            // The source is removed first, and the log is judged on its own
                            // afterwards, so a missing source does not stop the log check.
                            if ( EventLog.SourceExists( source_name ) )
                            {
                                Console.WriteLine( String.Format( "Es wird veruscht die vorhandene Ereignisquelle {0} zu löschen", source_name ) );
                                EventLog.DeleteEventSource( source_name );
                                Console.WriteLine( String.Format( "Die vorhandene Ereignisquelle {0} wurde gelöscht", source_name ) );
                            }
                            else
                            {
                                Console.WriteLine( String.Format( "Die Ereignisquelle {0} existiert nicht", source_name ) );
                                Console.Beep();
                            }
                            Console.WriteLine( String.Format( "Aufforderung Ereignisprotokoll {0} zu löschen", log_name ) );
                            bool deletelog = false;
                            if ( EventLog.Exists( log_name ) )
                            {
                                // A log is deleted only if it appears in GetEventLogs with exactly
                                // this name and has zero entries. If no listed log matches,
                                // deletelog stays false.
                                foreach ( EventLog log in EventLog.GetEventLogs() )
                                {
                                    if ( log.Log == log_name && log.Entries != null && log.Entries.Count <= 0)
                                    {
                                        deletelog = true;
                                        break;
                                    }
                                }
                                if ( deletelog )
                                {
                                    Console.WriteLine( String.Format( "Es wird versucht das vorhandene Ereignisprotokoll {0} zu löschen", log_name ) );
                                    EventLog.Delete( log_name );
                                    Console.WriteLine( String.Format( "Das vorhandene Ereignisprotokoll {0} wurde gelöscht", log_name ) );
                                }
                                else
                                {
                                    Console.WriteLine( String.Format( "Das vorhandene Ereignisprotokoll {0} wurde nicht gelöscht, es sind noch Einträge vorhanden", log_name ) );
                                    Console.Beep();
                                    // A log that still has entries, or that was not matched in the
                                    // loop, ends with exit -3 and is not deleted.
                                    System.Environment.Exit( -3 );
                                }
                            }
                            else
                            {
                                Console.WriteLine( String.Format( "Das Ereignisprotokoll {0} existiert nicht", log_name ) );
                                Console.Beep();
                            }

                            // Exit 2 covers both a deleted log and a log that did not exist.
                            System.Environment.Exit( 2 );
                        }
                    }
                }
                // Prints the meaning of the three parameters: true deletes, false creates, then
                // the source name and the log name.
                Console.WriteLine( String.Format( "Parameter 1:{0}{1}{0}Parameter 2:{0}{2}{0}Parameter 3:{0}{3}{0}", Environment.NewLine, "\ttrue -> Löschen der Ereignisquelle" + Environment.NewLine + "\tfalse -> erstellen der Ereignisquelle", "Name der Ereignsiquelle, normal der Haupt Applikations Name", "Name des Ereignisprotokolls" ) );
                Console.Beep();
                System.Environment.Exit( -2 );
            }
            catch ( Exception ex )
            {
                // Any exception in the steps above, including event log access errors, prints its
                // message and stack trace and exits with -1.
                Console.WriteLine( String.Format( "Exception {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace ) );
                Console.Beep();
                System.Environment.Exit( -1 );
            }
        }

    }
}
