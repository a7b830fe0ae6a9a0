namespace App.Export
{
    /// <summary>
    /// The working copy of a tree node that the small edit dialogs change: the caller fills it, passes it by
    /// ref and copies the fields back. Besides name, description and tag it carries the control type, the
    /// prefix tag, the plant trade and a note; the dialogs reach them under the method names below.
    /// </summary>
    public sealed class EditItemData
    {
        string _Name;
        string _Beschreibung;
        string _BMK;
        string _ControlType;
        string _VorBmk;
        string _AnlageGewerk;
        string _Hinweis;

        public EditItemData()
        {

        }
        public string Name { get { return _Name; } set { _Name = value; } }
        public string Beschreibung { get { return _Beschreibung; } set { _Beschreibung = value; } }
        public string BMK { get { return _BMK; } set { _BMK = value; } }
        /// <summary>
        /// The control type picked in ItemEditWindow; it chooses the preset image of a new item.
        /// </summary>
        public string ControlType() { return _ControlType; }
        public void ControlType(string value) { _ControlType = value; }
        /// <summary>
        /// The prefix tag, shown in the detail box of EditItemWindow.
        /// </summary>
        public string GetVorBmk() { return _VorBmk; }
        public void SetVorBmk(string value) { _VorBmk = value; }
        /// <summary>
        /// The plant trade, shown in the value box of ItemEditorWindow2 and the extra box of EntryEditWindow.
        /// </summary>
        public string GetAnlageGewerk() { return _AnlageGewerk; }
        public void SetAnlageGewerk(string value) { _AnlageGewerk = value; }
        public string getVorBmk() { return _VorBmk; }
        public string getAnlageGewerk() { return _AnlageGewerk; }
        public void SetControlType(string value) { _ControlType = value; }
        public void SetValue(string value) { _ControlType = value; }
        public void setVorBmk(string value) { _VorBmk = value; }
        public void setAnlageGewerk(string value) { _AnlageGewerk = value; }
        public void SetRemark(string value) { _AnlageGewerk = value; }
        public void SetGewerk(string value) { _AnlageGewerk = value; }
        public void setHinweis(string value) { _Hinweis = value; }

    }
}
