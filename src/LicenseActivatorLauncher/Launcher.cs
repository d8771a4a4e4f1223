using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace SelroVik.LicenseActivator.Launcher
{
    public class Launcher : IDisposable
    {
        Process process;
        string tempDir;
        string executableName;
        ResourceManager resManager;

        private bool disposed;

        /// <summary>
        /// Both environment variables are set on this process so the child started in Start
        /// inherits them. tempDir is appended, so existing PATH entries are searched first.
        /// </summary>
        public Launcher(string dirName, string executableName, IDictionary<string, string> resources)
        {
            process = new Process();
            // Every run with the same dirName reuses this folder under the user's temp path.
            tempDir = Path.Combine(Path.GetTempPath(), dirName);
            this.executableName = executableName;
            this.resManager = new ResourceManager(this.tempDir, resources);
            this.disposed = false;

            // Save the current working directory so it can be restored by the license activator.
            Environment.SetEnvironmentVariable("XF_CWD", Directory.GetCurrentDirectory(), EnvironmentVariableTarget.Process);

            // Add the temporary directory to the path so the license activator can run (dependencies).
            Environment.SetEnvironmentVariable("PATH",
                string.Format("{0};{1}", Environment.GetEnvironmentVariable("PATH"), this.tempDir), EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~Launcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// Starts the license activator process.
        /// </summary>
        public void Start(string[] args) 
        {
            // Escape arguements before they're given to the process.
            EscapeArgs(ref args);

            // Extract resources needed by the license manager in our temp dir.
            resManager.ExtractResources();
            
            // Start the process in our temp dir.
            this.process.StartInfo.FileName = Path.Combine(this.tempDir, this.executableName);
            // EscapeArgs has already quoted any argument containing a space, so the join keeps it
            // as one argument.
            this.process.StartInfo.Arguments = string.Join(" ", args);

            // Launch the process and wait for it to exit.
            this.process.Start();
            this.process.WaitForExit();
        }

        protected static void EscapeArgs(ref string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Only a space triggers quoting, e.g. C:\My File becomes "C:\My File".
                if (args[i].IndexOf(' ') != -1)
                {
                    args[i] = '"' + args[i] + '"';
                }
            }
        }

        /// <summary>
        /// From the finalizer, disposing is false, so the process object, which has its own
        /// finalization, is left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    this.process.Dispose();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
