namespace App.Export
{
    /// <summary>
    /// A project folder and whether it is listed in the folder list file.
    /// </summary>
    public sealed class FolderEntry
    {
        string _Name;
        bool _IsListed;

        public FolderEntry()
        {

        }
        public string Name { get { return _Name; } set { _Name = value; } }
        public bool IsListed { get { return _IsListed; } set { _IsListed = value; } }

    }
}
