/*
 * Copies embedded resources of the running assembly out to files in one directory. The constructor
 * takes the target directory and a map from resource name to file name, and ExtractResources
 * creates the directory if needed, then writes each resource to its mapped file, replacing any
 * file already there.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace SelroVik.LicenseActivator
{
    public class ResourceManager
    {
        string destDir;
        Dictionary<string, string> resources;

        public ResourceManager(string destDir, IDictionary<string, string> resources)
        {
            this.destDir = destDir;
            // Copied so that later edits to the caller's dictionary do not change what gets
            // extracted.
            this.resources = new Dictionary<string, string>(resources);
        }

        public void ExtractResources()
        {
            // Create the destination directory if it doesn't exist.
            if (!Directory.Exists(this.destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            // Copy each of the resources to the destination directory.
            foreach (var r in this.resources)
            {
                string destFile = Path.Combine(this.destDir, r.Value);

                // GetManifestResourceStream returns null for an unknown resource name, so s.Length
                // below would then throw.
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(r.Key))
                using (FileStream fs = new FileStream(destFile, FileMode.Create))
                {
                    if (!File.Exists(destFile) ||
                        (File.Exists(destFile) && s.Length != (new FileInfo(destFile)).Length))
                    {
                        Byte[] data = new Byte[s.Length];
                        s.Read(data, 0, data.Length);
                        fs.Write(data, 0, data.Length);
                    }
                }
            }
        }
    }
}
