namespace App.Export
{
    /// <summary>
    /// A document or file entry of a sheet, as the project file, the page table and the ExcelExport_Config
    /// table hold it (page, identifier, name, description, path, function, the two name flags, the active
    /// or system flag and the link or order column). The export code reaches these columns under several
    /// names; each name reads or writes one field.
    /// </summary>
    public sealed class DocumentItem
    {
        string _SeitenID;
        string _ID;
        string _Name;
        string _Beschreibung;
        string _Pfad;
        string _Funktion;
        bool _DateiNameErsetzen;
        bool _DateiNameAnfuegen;
        bool _Aktiv;
        string _Link;
        string _Gewerk;
        string _Anlage;
        string _AnlageBeschreibung;
        string _Gilt;

        public DocumentItem()
        {

        }
        public string SeitenID { get { return _SeitenID; } set { _SeitenID = value; } }
        public string ID { get { return _ID; } set { _ID = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string Pfad { get { return _Pfad; } set { _Pfad = value; } }
        public string Funktion { get { return _Funktion; } set { _Funktion = value; } }
        public bool DateiNameErsetzen { get { return _DateiNameErsetzen; } set { _DateiNameErsetzen = value; } }
        public bool DateiNameAnfuegen { get { return _DateiNameAnfuegen; } set { _DateiNameAnfuegen = value; } }
        /// <summary>
        /// The flag column (active, PDF or system object) and the link column (external link or order).
        /// </summary>
        public bool PDF11 { get { return _Aktiv; } set { _Aktiv = value; } }
        public string Externer_Link { get { return _Link; } set { _Link = value; } }
        public string Anlage { get { return _Anlage; } set { _Anlage = value; } }
        public string AnlageBeschreibung { get { return _AnlageBeschreibung; } set { _AnlageBeschreibung = value; } }
        public string Gilt { get { return _Gilt; } set { _Gilt = value; } }
        public string GetID() { return _ID; }
        public void SetID(string value) { _ID = value; }
        public string GetLink() { return _Link; }
        public void SetLink(string value) { _Link = value; }
        public string GetPageId() { return _SeitenID; }
        public string GetGuid() { return _SeitenID; }
        public string GetId() { return _ID; }
        public string GetDocumentId() { return _ID; }
        public string GetIdGuid() { return _ID; }
        /// <summary>
        /// Read names of the page, identifier, flag and link columns.
        /// </summary>
        public bool IsActive() { return _Aktiv; }
        public bool IsSystemObject() { return _Aktiv; }
        public bool GetFirstOption() { return _Aktiv; }
        public bool GetSourcePath() { return _Aktiv; }
        public string GetOrder() { return _Link; }
        public string GetSecondOption() { return _Link; }
        public string GetTargetPath() { return _Link; }
        /// <summary>
        /// Write names of the same columns.
        /// </summary>
        public void SetPageId(string value) { _SeitenID = value; }
        public void SetSeitenId(string value) { _SeitenID = value; }
        public void SetGuid(string value) { _SeitenID = value; }
        public void SetDokumentId(string value) { _ID = value; }
        public void SetFileId(string value) { _ID = value; }
        public void SetIdGuid(string value) { _ID = value; }
        public void SetActive(bool value) { _Aktiv = value; }
        public void SetAktiv(bool value) { _Aktiv = value; }
        public void SetSystemObject(bool value) { _Aktiv = value; }
        public void SetCategory(string value) { _Link = value; }
        public void SetOrder(string value) { _Link = value; }
        public void SetGewerk(string value) { _Gewerk = value; }
        public void SetTrade(string value) { _Gewerk = value; }

    }
}
