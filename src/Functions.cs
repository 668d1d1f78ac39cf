namespace MinecraftPlaces {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Methods shared by the windows and the data services.
    /// </summary>
    public static class Functions {

        /// <summary>
        /// The program's folder, ending with a path separator, so a file name can be appended to it.
        /// </summary>
        public static string ApplicationPath = string.Empty;

        /// <summary>
        /// Set ApplicationPath to the folder the program runs from.
        /// </summary>
        public static void RetrieveDirectoryInfo() {
            ApplicationPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Expand the %NAME% environment macros of a path or address.
        /// </summary>
        /// <param name="Directory">Path or address with macros.</param>
        /// <returns>The path or address with its macros expanded.</returns>
        public static string GetDirectoryFromMacro(string Directory) {
            return Environment.ExpandEnvironmentVariables(Directory);
        }

        /// <summary>
        /// Get the world folders of the Minecraft saves folder.
        /// </summary>
        /// <returns>Sorted world names; empty when the saves folder does not exist.</returns>
        public static List<string> GetWorlds() {
            string Saves = Path.Combine(GetDirectoryFromMacro("%APPDATA%"), ".minecraft", "saves");
            if (!Directory.Exists(Saves)) {
                return new List<string>();
            }
            return Directory.GetDirectories(Saves).Select(Path.GetFileName).OrderBy(World => World).ToList();
        }
    }
}
