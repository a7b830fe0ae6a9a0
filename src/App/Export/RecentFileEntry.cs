using System;

namespace App.Export
{
    /// <summary>
    /// Eine zuletzt verwendete Datei: Pfad und Zeitpunkt. Die Setter unter den verschiedenen
    /// Namen setzen alle denselben Zeitpunkt, nach dem das Menü sortiert.
    /// </summary>
    public class RecentFileEntry
    {
        private string _pfad;
        private DateTime _zeit;

        public RecentFileEntry()
        {
            // Leerer Konstruktor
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

        public void xa(DateTime value) { _zeit = value; }
        public void SetTimestamp(DateTime value) { _zeit = value; }
        public void SetLastOpened(DateTime value) { _zeit = value; }
        public void SetLastUsed(DateTime value) { _zeit = value; }
        public void SetDate(DateTime value) { _zeit = value; }
    }
}
