namespace App.Export
{
    /// <summary>
    /// Der Eintrag der zuletzt verwendeten Dateien unter dem Namen, den AppSession verwendet.
    /// </summary>
    public sealed class RecentFile : RecentFileEntry
    {
    }
}
