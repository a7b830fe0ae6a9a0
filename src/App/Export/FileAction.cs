/*
 * Holds one file rule as plain values with no checks or logic, and a new instance has null strings
 * and false flags until the caller sets them. Name, description, path, function and the two name
 * flags are properties, while file type, insert and subfolder flags go through Get/Set method
 * pairs and the export ID has a setter only.
 */
namespace App.Export
{
    /// <summary>
    /// A file rule of a block: which file is copied where, and how its name is built.
    /// </summary>
    public sealed class FileAction
    {
        string _ExportID;
        string _Name;
        string _Beschreibung;
        string _Pfad;
        string _Funktion;
        bool _DateiNameErsetzen;
        bool _DateiNameAnfuegen;
        string _Dateityp;
        bool _ElementeEinfuegen;
        bool _UnterordnerAnlegen;

        public FileAction()
        {

        }
        public string Name { get { return _Name; } set { _Name = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string Pfad { get { return _Pfad; } set { _Pfad = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public bool DateiNameErsetzen { get { return _DateiNameErsetzen; } set { _DateiNameErsetzen = value; } }
        public bool DateiNameAnfuegen { get { return _DateiNameAnfuegen; } set { _DateiNameAnfuegen = value; } }
        /// <summary>
        /// Because these are methods, code that walks public properties through reflection skips
        /// them.
        /// </summary>
        public string GetFileType() { return _Dateityp; }
        public bool GetInsertElements() { return _ElementeEinfuegen; }
        public bool GetCreateSubfolder() { return _UnterordnerAnlegen; }
        public void SetExportId(string value) { _ExportID = value; }
        public void SetFileType(string value) { _Dateityp = value; }
        public void SetInsertElements(bool value) { _ElementeEinfuegen = value; }
        public void SetCreateSubfolder(bool value) { _UnterordnerAnlegen = value; }

    }
}
