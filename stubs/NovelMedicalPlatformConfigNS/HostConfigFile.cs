// Stand-in for the workstation host: finds the configuration files shipped beside the host
// libraries (the stubs assembly's folder, else the application's base folder).
using System;
using System.IO;

namespace NovelMedicalPlatformConfigNS
{
    internal static class HostConfigFile
    {
        /// <summary>Full path of a configuration file; FileNotFoundException if it is nowhere.</summary>
        public static string Find(string fileName)
        {
            // CodeBase is the original location even when a test runner shadow-copies the assembly.
            string assemblyFolder = Path.GetDirectoryName(new Uri(typeof(HostConfigFile).Assembly.CodeBase).LocalPath);
            foreach (string folder in new[] { assemblyFolder, AppDomain.CurrentDomain.BaseDirectory })
            {
                string path = Path.Combine(folder, fileName);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            throw new FileNotFoundException("Configuration file not found beside the host libraries: " + fileName, fileName);
        }
    }
}
