using System;

namespace App.Export
{
    /// <summary>
    /// A recently used file: path and time. The setters under the various
    /// names all set the same time, by which the menu sorts.
    /// </summary>
    public class RecentFileEntry
    {
        private string _pfad;
        private DateTime _zeit;

        public RecentFileEntry()
        {
            // Empty constructor
        }

        public string Pfad
        {
            get { return _pfad; }
            set { _pfad = value; }
        }

        public DateTime Zeit
        {
            get { return _zeit; }
            set { _zeit = value; }
        }

        public DateTime Date
        {
            get { return _zeit; }
            set { _zeit = value; }
        }

        public void SetTimestamp(DateTime value) { _zeit = value; }
        public void SetLastOpened(DateTime value) { _zeit = value; }
        public void SetLastUsed(DateTime value) { _zeit = value; }
        public void SetDate(DateTime value) { _zeit = value; }
    }
}
