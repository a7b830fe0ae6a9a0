using System.Windows;

namespace App.Export
{
    /// <summary>
    /// Inside WPF elements "Resources" names the element's ResourceDictionary; these calls
    /// reach the hidden strings from there, as StringTable does.
    /// </summary>
    public static class ResourceDictionaryStrings
    {
        public static string sj(this ResourceDictionary resources, int key)
        {
            return StringTable.Get(key);
        }

        public static string GetString(this ResourceDictionary resources, int key)
        {
            return StringTable.Get(key);
        }
    }
}
