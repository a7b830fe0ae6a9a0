namespace App.Export
{
    /// <summary>
    /// An optional (additional) article. It has the same 50 columns as Article; only the names the
    /// additional article is reached under besides Article's own stand here, each on the one column
    /// of Article it names.
    /// </summary>
    public sealed class AdditionalArticle : Article
    {
        public AdditionalArticle()
        {

        }
        /// <summary>
        /// Column 1. GUID, Rl and ExtraValue1 are the same field.
        /// </summary>
        public string Rl { get { return GUID; } set { GUID = value; } }
        public string ExtraValue1 { get { return GUID; } set { GUID = value; } }
        /// <summary>
        /// Column 11; ExtraValue2, Code and GetDetail use the same field.
        /// </summary>
        public string ExtraValue2 { get { return Nummer; } set { Nummer = value; } }
        /// <summary>
        /// The file functions; the URL and Info names are the same fields.
        /// </summary>
        public string Datei1Info { get { return Datei1URL; } set { Datei1URL = value; } }
        public string Datei2Info { get { return Datei2URL; } set { Datei2URL = value; } }
        public string Datei3Info { get { return Datei3URL; } set { Datei3URL = value; } }
        public string Datei4Info { get { return Datei4URL; } set { Datei4URL = value; } }
        public string GetGUID() { return GUID; }
        public void SetGUID(string value) { GUID = value; }
        public string GetNummer() { return Nummer; }
        public void SetNummer(string value) { Nummer = value; }
        public string GetDatei1URL() { return Datei1URL; }
        public void SetDatei1URL(string value) { Datei1URL = value; }
        public string GetDatei2URL() { return Datei2URL; }
        public void SetDatei2URL(string value) { Datei2URL = value; }
        public string GetDatei3URL() { return Datei3URL; }
        public void SetDatei3URL(string value) { Datei3URL = value; }
        public string GetDatei4URL() { return Datei4URL; }
        public void SetDatei4URL(string value) { Datei4URL = value; }
        public string GetDetail() { return Nummer; }
        public string GetDatei1() { return Datei1URL; }
        public string GetDatei2() { return Datei2URL; }
        public string GetDatei3() { return Datei3URL; }
        public string GetDatei4() { return Datei4URL; }
        public void SetAvd01(string value) { GUID = value; }
        public void SetAvd02(string value) { Nummer = value; }
        public void SetFileText1(string value) { Datei1URL = value; }
        public void SetFileText2(string value) { Datei2URL = value; }
        public void SetFileText3(string value) { Datei3URL = value; }
        public void SetFileText4(string value) { Datei4URL = value; }

    }
}
