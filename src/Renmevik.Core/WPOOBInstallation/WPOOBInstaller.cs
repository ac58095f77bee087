/*
 * Registers a Silverlight out-of-browser app through the Silverlight launcher as a setup step.
 * After installation, it runs the launcher on the installed xap with desktop and start-menu
 * shortcuts. On uninstall, it runs the launcher to remove the app before the base uninstall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;

namespace WPOOBInstallation
{
    [RunInstaller(true)]
    public class WPOOBInstaller : Installer
    {
        static string xapName = "WebPresenterApp.xap";
        /// <summary>
        /// Install and uninstall pass the same origin, so the launcher can match the app it
        /// installed.
        /// </summary>
        static string originUri = "http://www.vendor-site.example/ClientBinOOB/" + xapName;
        
        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            // The base install steps run first, before the launcher runs.
            base.OnAfterInstall(savedState);

            string progFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string sllauncherExe = String.Format("{0}\\Microsoft Silverlight\\sllauncher.exe", progFilesPath);
            string installDir = Context.Parameters["INSTALLDIR"];
            // This drops INSTALLDIR's last character and appends the xap name with no separator.
            // For example, "C:\Apps\\" becomes "C:\Apps\WebPresenterApp.xap". A null or empty
            // INSTALLDIR throws.
            string oobXapFile = String.Format("{0}{1}", installDir.Substring(0, installDir.Length - 1), xapName);

            string sllArgs = String.Format("/install:\"{0}\" /origin:{1} /shortcut:desktop+startmenu /overwrite", oobXapFile, originUri);
            ProcessStartInfo procStartInfo = new ProcessStartInfo();
            procStartInfo.CreateNoWindow = true;
            procStartInfo.UseShellExecute = false;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.FileName = sllauncherExe;
            procStartInfo.Arguments = sllArgs;

            using (Process proc = Process.Start(procStartInfo))
            {
                // This blocks until the launcher closes its output, so setup waits for
                // registration to finish.
                proc.StandardOutput.ReadToEnd();
            }
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            string progFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string sllauncherExe = String.Format("{0}\\Microsoft Silverlight\\sllauncher.exe", progFilesPath);

            string sllArgs = String.Format("/uninstall /origin:\"{0}\"", originUri);
            ProcessStartInfo procStartInfo = new ProcessStartInfo();
            procStartInfo.CreateNoWindow = true;
            procStartInfo.UseShellExecute = false;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.FileName = sllauncherExe;
            procStartInfo.Arguments = sllArgs;

            using (Process proc = Process.Start(procStartInfo))
            {
                proc.StandardOutput.ReadToEnd();
            }

            // The base uninstall runs only after the launcher has removed the app.
            base.Uninstall(savedState);
        }
    }
}
