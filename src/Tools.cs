using System;
using System.IO;

namespace MouseMove
{
    internal static class Tools
    {
        public static bool IsWindows => OperatingSystem.IsWindows();

        public static bool IsMacOS => OperatingSystem.IsMacOS();

        /// <summary>
        /// The user's documents folder.
        /// </summary>
        public static string DocumentsPath => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// The "Trevliga Spel" folder under the documents folder.
        /// </summary>
        public static string TorreNiaPath => Path.Combine(DocumentsPath, "Trevliga Spel");

        /// <summary>
        /// Anything that is not a number gives 0.
        /// </summary>
        public static int GetInt(string value)
        {
            return int.TryParse(value, out int result) ? result : 0;
        }
    }
}
