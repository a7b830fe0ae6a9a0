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
        /// <summary>
        /// The listed flag under the name the folder window and its grid use.
        /// </summary>
        public bool l1lilliIililI { get { return _IsListed; } set { _IsListed = value; } }

    }
}
