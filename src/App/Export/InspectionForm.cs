namespace App.Export
{
    /// <summary>
    /// Header fields of an inspection sheet (revisions, creator, approval, customer, project).
    /// EditInspection copies them from the tree node into this object, EntryEditorWindow edits
    /// them, and they are copied back to the node afterwards.
    /// </summary>
    public class InspectionForm
    {
        public string IspÄnderung1 { get; set; }
        public string IspÄnderungDatum1 { get; set; }
        public string IspÄnderungName1 { get; set; }
        public string IspÄnderung2 { get; set; }
        public string IspÄnderungDatum2 { get; set; }
        public string IspÄnderungName2 { get; set; }
        public string IspÄnderung3 { get; set; }
        public string IspÄnderungDatum3 { get; set; }
        public string IspÄnderungName3 { get; set; }
        public string IspErsteller { get; set; }
        public string IspErstellerDatum { get; set; }
        public string IspGeprüft { get; set; }
        public string IspGeprüftDatum { get; set; }
        public string IspErstellerFirma { get; set; }
        public string IspKunde { get; set; }
        public string IspProjekt { get; set; }
        public string IspKommission { get; set; }
        public string IspZeichnungsnummer { get; set; }
        public string IspHinweis { get; set; }
    }
}
