using System.Globalization;

namespace App.Export
{
    /// <summary>
    /// The program's hidden strings. Their texts are not part of this source: every key
    /// answers with a placeholder made from the key itself, so distinct keys stay distinct.
    /// The placeholder is a valid XML name, so documents that the program writes with these
    /// names read back.
    /// </summary>
    public static class StringTable
    {
        /// <summary>Connection string of the SQLite stores; {0} is the database file.</summary>
        public const string ConnectionFormat = "Data Source={0};Version=3;";

        public static string Get(int key)
        {
            return "_" + key.ToString(CultureInfo.InvariantCulture);
        }

        public static string Get(string key)
        {
            return key;
        }

        public static string sj(int key)
        {
            return Get(key);
        }

        public static string GetString(int key)
        {
            return Get(key);
        }
    }
}
