/*
 * Deletes two named files under the folder held in the INSTALLFOLDER session property, and removes
 * two subfolders there along with everything inside them, skipping any that are absent.
 */
using System;
using System.IO;

using Microsoft.Deployment.WindowsInstaller;

namespace TalroDor.Setup.CustomActions
{
    public class CustomActions
    {
        private const string InstallFolderKey = "INSTALLFOLDER";

        [CustomAction]
        public static ActionResult UninstallDelete(Session session)
        {
            // An exception from any step stops the remaining deletions, is only written to the
            // installer log, and the action still returns Success.
            try
            {
                var appFolder = session[InstallFolderKey];

                var bootloaderFile = Path.Combine(appFolder, "TalroDor.Bootloader.exe");
                if (File.Exists(bootloaderFile))
                {
                    File.Delete(bootloaderFile);
                }

                var commonFile = Path.Combine(appFolder, "PelbeNo.Common.dll");
                if (File.Exists(commonFile))
                {
                    File.Delete(commonFile);
                }

                var appDir = Path.Combine(appFolder, "Application");
                if(Directory.Exists(appDir))
                {
                    // Passing true also deletes the folder's files and subfolders; without it a
                    // non-empty folder throws.
                    Directory.Delete(appDir, true);
                }

                var launcherDir = Path.Combine(appFolder, "Launcher");
                if(Directory.Exists(launcherDir))
                {
                    Directory.Delete(launcherDir, true);
                }
            }
            catch (Exception ex)
            {
                session.Log("UninstallDelete() Exception - " + ex.Message);
            }

            return ActionResult.Success;
        }
    }
}
