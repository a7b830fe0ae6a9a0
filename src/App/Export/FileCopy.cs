using System;
using System.IO;

namespace App.Export
{
    /// <summary>
    /// Copies a picked file over one already in the repository folder.
    /// </summary>
    public static class FileCopy
    {
        /// <summary>
        /// Overwrites target with source in place; a source that already is the target is left as
        /// it is, so confirming the overwrite of a file with itself does not lose it.
        /// </summary>
        public static void Overwrite(string source, string target)
        {
            if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(source, target, true);
            }
        }
    }
}
