/*
 * Runs the built launcher under mono in a fresh temp folder and checks that it starts the
 * activator with the user's arguments and that folder as XF_CWD, and that it copies the native
 * libraries and config file byte for byte beside the activator. A second test checks that Start
 * throws IOException when its folder name is already taken by a file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SelroVik.LicenseActivator.Launcher.Tests
{
    public class LauncherTests
    {
        static readonly string StubsDir = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs");

        [Fact]
        public void LaunchesActivatorFromExtractedFilesWithUsersArguments()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string extracted = Path.Combine(dir, "SelroVik.LicenseActivator");
            Directory.CreateDirectory(extracted);
            File.WriteAllText(Path.Combine(extracted, "LicenseActivator.exe"), "stale");

            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"my license.lic\" -activate", typeof(Launcher).Assembly.Location));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = dir;
            // Mono takes its temp path from TMPDIR, so the launcher extracts into the subfolder
            // made above.
            info.EnvironmentVariables["TMPDIR"] = dir;
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(string.Format("XF_CWD: {0}\narg: my license.lic\narg: -activate\n", dir), output.Replace("\r\n", "\n"));
            }

            // For output under bin/Debug/net48 this yields Debug, so the matching config build is
            // compared.
            string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            foreach (string source in new[] { "liblmxnet.dll", "vcruntime140.dll", "msvcp140.dll", "concrt140.dll", "LicenseActivator/bin/" + config + "/net48/LicenseActivator.exe.config" })
            {
                // Only the file name is kept, so the config lands directly in the extracted
                // folder.
                Assert.Equal(File.ReadAllBytes(Path.Combine(StubsDir, source)), File.ReadAllBytes(Path.Combine(extracted, Path.GetFileName(source))));
            }
        }

        [Fact]
        public void StartThrowsWhenTempFolderIsAFile()
        {
            string name = Guid.NewGuid().ToString("N");
            // An empty file under the temp path blocks creating the folder of that name.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), name), "");
            var launcher = new Launcher(name, "LicenseActivator.exe", new Dictionary<string, string>());

            Assert.Throws<IOException>(() => launcher.Start(new string[0]));
        }
    }
}
