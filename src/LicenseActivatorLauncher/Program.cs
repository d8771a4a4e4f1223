/*
 * Entry point that starts the license activator. It hands a fixed table of embedded files to a
 * Launcher, which extracts them to a folder under the user's temp path and runs the extracted
 * executable with this program's arguments. Any exception during setup or start is shown in an
 * error dialog instead of going unhandled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelroVik.LicenseActivator.Launcher
{
    class Program
    {
        /// <summary>
        /// Files that need to be extracted from this executable are specified here.
        /// {"Name.Of.Resource.Name.File", "Name.File"}
        /// </summary>
        static Dictionary<string, string> resources = new Dictionary<string, string>()
        {
                { "Launcher.liblmxnet.dll", "liblmxnet.dll"},
                { "Launcher.vcruntime140.dll", "vcruntime140.dll"},
                { "Launcher.msvcp140.dll", "msvcp140.dll"},
                { "Launcher.concrt140.dll", "concrt140.dll"},
                { "Launcher.LicenseActivator.exe.config", "LicenseActivator.exe.config"},
                { "Launcher.LicenseActivator.exe", "LicenseActivator.exe"},
        };

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Create and launch the launcher!
                Launcher launcher = new Launcher("SelroVik.LicenseActivator", "LicenseActivator.exe", resources);
                launcher.Start(args);
            }
            catch (Exception e)
            {
                // Only the exception message is shown, and Main then returns.
                MessageBox.Show(
                    string.Format("Unable to start License Activator:\n{0}", e.Message),
                    "X-Formation License Activator",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
