/*
 * Command-line helper that, given -update and an installer path, waits for a running UpdateManager
 * process to exit, then runs that installer silently and waits for it to finish. Main reads the
 * arguments and dispatches to Update. Any exception is printed, and the console then waits for a
 * key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UpdateManager.Update
{
    class Program
    {
        public static void Main( string[] args )
        {
            try
            {
                if ( args.Length > 0 )
                {
                    var distinctArgs = args.Distinct();

                    foreach ( var arg in distinctArgs )
                    {
                        // Matching ignores case, so -UPDATE also starts the update.
                        switch ( arg.ToLower() )
                        {
                            case "-update":
                            {
                                // The path is always read from the second argument, wherever
                                // -update appears; with a single argument it is empty and Update
                                // does nothing.
                                var updateFilePath = args.Length > 1
                                                         ? args[1]
                                                         : string.Empty;

                                Update( updateFilePath );
                            }

                            break;
                        }
                    }
                }
                else
                {
                    Console.WriteLine( "Commands:" );
                    Console.WriteLine( "  -update <path\\setup.exe>:\t\tUpdates UpdateManager with given installer file." );
                }
            }
            catch ( Exception exception )
            {
                Console.WriteLine( "ERROR: " + exception.Message );
                Console.ReadKey();
            }
        }

        private static void Update( string updateBinaryPath )
        {
            if ( !string.IsNullOrEmpty( updateBinaryPath ) )
            {
                if ( File.Exists( updateBinaryPath ) )
                {
                    // Only the first process with this name is waited on; if none is running, the
                    // installer starts at once.
                    var application = Process.GetProcessesByName( "UpdateManager" ).FirstOrDefault();

                    if ( application != null )
                    {
                        while ( !application.HasExited )
                        {
                        }
                    }

                    Console.WriteLine( "Update executed..." );

                    var update = Process.Start( updateBinaryPath, "/COMPONENTS=\"UpdateManagerUpdate\" /SILENT" );

                    if ( update != null )
                    {
                        // Update returns only after the installer has exited.
                        update.WaitForExit();
                    }
                }
            }
        }
    }
}
