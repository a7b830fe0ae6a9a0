/*
 * Holds the session's settings as plain fields, each with a getter and a setter and often several
 * further names that read or write the same field. No method checks or converts a value, and a
 * write through any name is seen through every other name of that field. Reference values (project
 * folder, recent files, selected item) stay null, and numbers and switches stay 0 or false, until
 * set; only the four rule lists start as empty lists.
 */
using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// State of the running session: project folder, grid, view, the BMK values of the sheet just
    /// loaded and the lists of naming rules. There is one instance, held by
    /// AppEnvironment2; all other names (AppSession, Default, ...) read and write here.
    /// </summary>
    public sealed class SessionState
    {
        /// <summary>
        /// Returned unchanged by every folder getter below, GetExportPath and GetDataPath included;
        /// null until SetProjectFolder is called.
        /// </summary>
        private string _projektPfad;
        /// <summary>
        /// One grid step shared by GetGridSize, GridSizeM and GetNudgeStep; 0 until SetGridSize is
        /// called.
        /// </summary>
        private int _raster;
        private double _markerOpacity;
        /// <summary>
        /// Has no initializer: GetRecentFiles and GetPdfFiles return null until SetRecentFiles,
        /// which stores the list it is given as that same object.
        /// </summary>
        private List<RecentFileEntry> _zuletztVerwendet;
        /// <summary>
        /// The tree item last passed to SetSelectedItem, held as a reference to that item.
        /// </summary>
        private DocumentTreeItem _auswahl;

        // BMK values of the sheet loaded next.
        private string _vorBmk;
        private string _bmk;
        private string _anlageBmk;
        private string _anlageGewerk;

        /// <summary>
        /// Each view switch below backs a setter and one or more getters, some of them under the
        /// canvas names further down.
        /// </summary>
        private bool _detailsSichtbar;
        private bool _knotenBearbeiten;
        private bool _linienBearbeiten;
        private bool _alleZeigen;
        private bool _alleAusblenden;
        /// <summary>
        /// The view mode as a plain int; SetViewMode stores any value without a range check.
        /// </summary>
        private int _ansicht;
        private double _textGroesse;

        // Empty until LoadTree reads the rules from the project; without rules the naming stays empty.
        private List<TemplateToken> _extXmlAlt = new List<TemplateToken>();
        private List<TemplateToken> _extXmlFunktion = new List<TemplateToken>();
        private List<TemplateToken> _extXmlSchaltzeichen = new List<TemplateToken>();
        private List<TemplateToken> _extXmlSchaltzeichenUnter = new List<TemplateToken>();

        public SessionState()
        {
            // Empty constructor
        }

        #region Projektordner
        public string GetProjectFolder()
        {
            return _projektPfad;
        }
        public void SetProjectFolder(string value)
        {
            _projektPfad = value;
        }

        public string GetProjectDirectory() { return GetProjectFolder(); }
        public string GetProjectPath() { return GetProjectFolder(); }
        public string ProjectPath() { return GetProjectFolder(); }
        public string GetProjektPfad() { return GetProjectFolder(); }
        public string GetDataPath() { return GetProjectFolder(); }
        public string GetDataFolder() { return GetProjectFolder(); }
        public string GetDataDirectory() { return GetProjectFolder(); }
        public string GetFolder() { return GetProjectFolder(); }
        public string GetWorkingDirectory() { return GetProjectFolder(); }
        public string GetExportPath() { return GetProjectFolder(); }
        #endregion

        #region Raster
        public int GetGridSize()
        {
            return _raster;
        }
        public void SetGridSize(int value)
        {
            _raster = value;
        }

        /// <summary>
        /// A read-only alias, so the grid can be changed only through SetGridSize.
        /// </summary>
        public int GridSizeM
        {
            get { return _raster; }
        }

        // The arrow keys move by one grid step.
        public int GetNudgeStep() { return _raster; }
        #endregion

        #region Marker
        public double GetMarkerOpacity() { return _markerOpacity; }
        public void SetMarkerOpacity(double value) { _markerOpacity = value; }
        #endregion

        #region Zuletzt verwendete Dateien
        public List<RecentFileEntry> GetRecentFiles()
        {
            return _zuletztVerwendet;
        }
        public void SetRecentFiles(List<RecentFileEntry> value)
        {
            _zuletztVerwendet = value;
        }
        /// <summary>
        /// Returns the same list object as GetRecentFiles.
        /// </summary>
        public List<RecentFileEntry> GetPdfFiles() { return GetRecentFiles(); }
        #endregion

        #region Auswahl
        public void SetSelectedItem(DocumentTreeItem value)
        {
            _auswahl = value;
        }
        public DocumentTreeItem GetSelectedItem() { return _auswahl; }
        #endregion

        #region BMK
        public string GetVorBmk() { return _vorBmk; }
        public string GetBmk() { return _bmk; }
        public string GetAnlageBmk() { return _anlageBmk; }
        public string GetAnlageGewerk() { return _anlageGewerk; }

        public void SetVorBmk(string value) { _vorBmk = value; }
        public void SetBmk(string value) { _bmk = value; }
        public void SetAnlageBmk(string value) { _anlageBmk = value; }
        public void SetAnlageGewerk(string value) { _anlageGewerk = value; }

        /// <summary>
        /// The four oef_ properties are further names for the BMK fields: oef_Projektkennung is
        /// _vorBmk, oef_Projektname is _bmk, oef_ModellSteckkarte is _anlageBmk and
        /// oef_ModellElement is _anlageGewerk. Setting one of them overwrites the value the Get and
        /// Set methods above see.
        /// </summary>
        public string oef_Projektkennung
        {
            get { return _vorBmk; }
            set { _vorBmk = value; }
        }
        public string oef_Projektname
        {
            get { return _bmk; }
            set { _bmk = value; }
        }
        public string oef_ModellSteckkarte
        {
            get { return _anlageBmk; }
            set { _anlageBmk = value; }
        }
        public string oef_ModellElement
        {
            get { return _anlageGewerk; }
            set { _anlageGewerk = value; }
        }
        #endregion

        #region Ansicht
        /// <summary>
        /// DetailsVisible is overloaded: with a bool it sets the flag, and without one it reads it.
        /// ShowLabels reads the same flag.
        /// </summary>
        public void DetailsVisible(bool value)
        {
            _detailsSichtbar = value;
        }
        public bool DetailsVisible() { return _detailsSichtbar; }
        public bool ShowLabels() { return _detailsSichtbar; }

        public bool NodeEditMode() { return _knotenBearbeiten; }
        /// <summary>
        /// NodeEditMode and LinkEditMode follow the same overload pattern, for the node and line
        /// edit flags.
        /// </summary>
        public void NodeEditMode(bool value) { _knotenBearbeiten = value; }
        public bool LinkEditMode() { return _linienBearbeiten; }
        public void LinkEditMode(bool value) { _linienBearbeiten = value; }

        // "Alle zeigen" and "Alle ausblenden" are called SelectMode and HighlightMode when reset.
        public bool GetShowAll() { return _alleZeigen; }
        public void SetShowAll(bool value) { _alleZeigen = value; }
        public void SelectMode(bool value) { _alleZeigen = value; }
        public bool GetHideAll() { return _alleAusblenden; }
        public void SetHideAll(bool value) { _alleAusblenden = value; }
        public void HighlightMode(bool value) { _alleAusblenden = value; }

        // The canvas queries the same four switches; if none is on, the elements stay hidden.
        public bool IsConnectMode() { return _knotenBearbeiten; }
        public bool IsCableMode() { return _linienBearbeiten; }
        public bool IsDataPointMode() { return _alleZeigen; }
        public bool IsRouteMode() { return _alleAusblenden; }

        public int GetViewMode() { return _ansicht; }
        public void SetViewMode(int value) { _ansicht = value; }

        /// <summary>
        /// TextSize and GetTextSize both read _textGroesse, which is 0.0 until SetTextSize is
        /// called.
        /// </summary>
        public double TextSize() { return _textGroesse; }
        public double GetTextSize() { return _textGroesse; }
        public void SetTextSize(double value) { _textGroesse = value; }
        #endregion

        #region Benennungsregeln
        /// <summary>
        /// Each getter hands out the list itself, so tokens a caller adds change the session state.
        /// Each setter replaces the reference and accepts null, after which its getter returns
        /// null.
        /// </summary>
        public List<TemplateToken> Ext_Xml_Alt() { return _extXmlAlt; }
        public void Ext_Xml_Alt(List<TemplateToken> value) { _extXmlAlt = value; }
        public List<TemplateToken> Ext_Xml_Funktion() { return _extXmlFunktion; }
        public void Ext_Xml_Funktion(List<TemplateToken> value) { _extXmlFunktion = value; }
        public List<TemplateToken> Ext_Xml_Schaltzeichen() { return _extXmlSchaltzeichen; }
        public void Ext_Xml_Schaltzeichen(List<TemplateToken> value) { _extXmlSchaltzeichen = value; }
        public List<TemplateToken> Ext_Xml_Schaltzeichen_Unter() { return _extXmlSchaltzeichenUnter; }
        public void Ext_Xml_Schaltzeichen_Unter(List<TemplateToken> value) { _extXmlSchaltzeichenUnter = value; }
        #endregion
    }
}
