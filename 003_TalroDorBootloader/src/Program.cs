using PelbeNo.Common.Pipes;
using System;
using System.Text;
using System.IO;

namespace TalroDor.Bootloader
{
    class Program
    {
        /// <summary>
        /// Full Win32 pipe path, the local machine's pipe namespace followed by the pipe name.
        /// </summary>
        const string PipeName = "\\\\.\\pipe\\TalroDorPipe";
        /// <summary>
        /// Passed as the launcher's only command-line argument on every pass.
        /// </summary>
        const string StartupKey = "BINGBANGBONG1";

        /// <summary>
        /// Set by the pipe handler and read only after ExecuteAssembly returns. A "restart"
        /// received while the launcher is running therefore causes one more pass. The flag is
        /// cleared at the top of each pass.
        /// </summary>
        static bool ClientRequestedRestart
        {
            get;
            set;
        }

        /// <summary>
        /// MultiDomainHost lets the launcher domain share strong-named assemblies with this domain
        /// instead of loading its own copies, so each restart of the loop reloads less.
        /// </summary>
        [LoaderOptimization(LoaderOptimization.MultiDomainHost)]
        [STAThread]
        static void Main()
        {
            //Setup a pipe to receieve from web client (this allows the browser plugin to trigger a restart)
            PipeServer server = new PipeServer();
            server.Start(PipeName);
            // Messages are handled only from the point this handler is attached.
            server.MessageReceived += new PipeServer.MessageReceivedHandler(PipeServerMessageReceived);

            //Base directory
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;

            //Specify a directory for caching anything copied into the launcher application domain (from subfolder)
            string appDomainCachePath = Path.Combine(Path.GetTempPath(), "__TalroDorCache");

            //Find the configuration file from the background domains application folder
            string appConfig = Path.Combine(baseDir, "Launcher\\TalroDor.Launcher.exe.config");

            //Find the launcher application from the background domains application folder
            string app = Path.Combine(baseDir, "Launcher\\TalroDor.Launcher.exe");

            //Setup the new background domain settings
            AppDomainSetup setup = new AppDomainSetup()
            {
                ApplicationBase     = "Launcher",           /* Allow background domain to find bin\Launcher directory for copying files to cache folder */
                ApplicationName     = "talroDor Launcher",
                ShadowCopyFiles     = "true",               /* Enable shadow copying */
                CachePath           = appDomainCachePath,   /* Specify a place in windows TEMP folder to copy files */
                ConfigurationFile   = appConfig             /* Use the configuration file from bin\Launcher */
            };

            //Create a loop so if client requests a restart we start the bootloader up again
            do
            {
                //Reset restarting flag
                ClientRequestedRestart = false;

                //Create a new app domain using the settings created above
                AppDomain launcherAppDomain = AppDomain.CreateDomain("TalroDor.Launcher", AppDomain.CurrentDomain.Evidence, setup);

                //Start the Launcher application (note we supply an application start up key. After this is called the original EXE is allowed to exit and this starts running in a new domain)
                launcherAppDomain.ExecuteAssembly(app, new string[] { StartupKey });

                //When we come back from the launcher the user has exited it, application is shutting down, unload application domain
                AppDomain.Unload(launcherAppDomain);

            } while (ClientRequestedRestart);   //If the user has requested a restart set by the browser plugin, restart the bootloader
        }

        /// <summary>
        /// Only the exact ASCII bytes "restart" count, compared case-sensitively. Any other payload
        /// is ignored.
        /// </summary>
        static void PipeServerMessageReceived(byte[] message)
        {
            //Process message from client
            if (new ASCIIEncoding().GetString(message, 0, message.Length) == "restart")
            {
                // Nothing here stops the running launcher. The restart takes effect only after the
                // user exits it.
                ClientRequestedRestart = true;
            }
        }
    }
}
