namespace App.Export
{
    /// <summary>
    /// The recent-files entry under the name AppSession uses.
    /// </summary>
    public sealed class RecentFile : RecentFileEntry
    {
    }
}
