namespace App.Export
{
    /// <summary>
    /// The working copy of an article that ProductWindow edits: the caller fills it, passes it by ref and
    /// copies the fields back after the dialog. The columns are those of Article; the names below are the
    /// ones ProductWindow and its callers use, each on the one field of its column.
    /// </summary>
    public sealed class DeviceData : Article
    {
        public DeviceData()
        {

        }
        /// <summary>
        /// The article identifier (Article.Id); ExtraValue1, Avd01 and Number are the same field.
        /// </summary>
        public string EralId { get { return Id; } set { Id = value; } }
        public string ExtraValue1 { get { return Id; } set { Id = value; } }
        /// <summary>
        /// Column 11 of the article (Article.Nummer); Code, Avd02 and SetNummer use the same field.
        /// </summary>
        public string ExtraValue2 { get { return Nummer; } set { Nummer = value; } }
        /// <summary>
        /// The equipment tag of the article row (Article.BMK).
        /// </summary>
        public string BmkId { get { return BMK; } set { BMK = value; } }
        /// <summary>
        /// The file functions (Article.Datei1URL to Datei4URL), shown in the category boxes of
        /// ProductWindow (bbf to bbi).
        /// </summary>
        public string Datei1Info { get { return Datei1URL; } set { Datei1URL = value; } }
        public string Datei2Info { get { return Datei2URL; } set { Datei2URL = value; } }
        public string Datei3Info { get { return Datei3URL; } set { Datei3URL = value; } }
        public string Datei4Info { get { return Datei4URL; } set { Datei4URL = value; } }
        public string Avd01() { return Id; }
        public void Avd01(string value) { Id = value; }
        public string Code() { return Nummer; }
        public string Avd02() { return Nummer; }
        public void Avd02(string value) { Nummer = value; }
        public string Datei1Name() { return Datei1URL; }
        public string Datei2Name() { return Datei2URL; }
        public string Datei3Name() { return Datei3URL; }
        public string Datei4Name() { return Datei4URL; }
        public string FileText1() { return Datei1URL; }
        public void FileText1(string value) { Datei1URL = value; }
        public string FileText2() { return Datei2URL; }
        public void FileText2(string value) { Datei2URL = value; }
        public string FileText3() { return Datei3URL; }
        public void FileText3(string value) { Datei3URL = value; }
        public string FileText4() { return Datei4URL; }
        public void FileText4(string value) { Datei4URL = value; }
        public string GetDatei1URL() { return Datei1URL; }
        public void SetDatei1URL(string value) { Datei1URL = value; }
        public string GetDatei2URL() { return Datei2URL; }
        public void SetDatei2URL(string value) { Datei2URL = value; }
        public string GetDatei3URL() { return Datei3URL; }
        public void SetDatei3URL(string value) { Datei3URL = value; }
        public string GetDatei4URL() { return Datei4URL; }
        public void SetDatei4URL(string value) { Datei4URL = value; }
        public void Number(string value) { Id = value; }
        public void SetNummer(string value) { Nummer = value; }

    }
}
