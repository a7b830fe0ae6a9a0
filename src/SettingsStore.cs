using App.Export;

/// <summary>
/// Einstellungen des Programms: der Programmordner (aus dem Start) und der Datenordner mit dem
/// Katalog (aus der Registry). LoadSettings legt bei jedem Laden eine neue Instanz an und legt
/// sie in ContextHolder ab.
/// </summary>
public sealed class SettingsStore
{
    private string _programmPfad;
    private string _datenPfad;
    private string _option1;
    private string _option2;
    private string _option3;
    private string _option4;
    private string _option5;
    private string _option6;
    private string _option7;
    private string _option8;

    public SettingsStore()
    {
        // Leerer Konstruktor
    }

    #region Programmordner
    /// <summary>
    /// Ordner, aus dem das Programm läuft, mit abschließendem Trenner (AppDomain.BaseDirectory).
    /// Hier liegen die mitgelieferten Dateien (Daten, Vorlagen).
    /// </summary>
    public string aje()
    {
        return _programmPfad;
    }
    public void SetBaseDirectory(string value)
    {
        _programmPfad = value;
    }

    public string GetBasePath() { return aje(); }
    public string GetBaseDirectory() { return aje(); }
    public string GetAppDirectory() { return aje(); }
    public string GetAppDataFolder() { return aje(); }
    public string GetApplicationPath() { return aje(); }
    public string GetProgramPath() { return aje(); }
    public string GetProgramDirectory() { return aje(); }
    public string GetTemplateFolder() { return aje(); }
    public string GetTemplateDirectory() { return aje(); }
    public string GetDataDirectory() { return aje(); }
    public string GetExportFolder() { return aje(); }
    #endregion

    #region Datenordner
    /// <summary>
    /// Datenordner mit dem Katalog. Ohne Eintrag in der Registry ist es der Programmordner.
    /// </summary>
    public string ajf()
    {
        if (string.IsNullOrEmpty(_datenPfad))
        {
            return _programmPfad;
        }
        return _datenPfad;
    }
    public void SetDataPath(string value)
    {
        _datenPfad = value;
    }

    public string GetDataPath() { return ajf(); }
    public string GetDataFolder() { return ajf(); }
    public string GetProjectFolder() { return ajf(); }
    public string GetProjectFolderPath() { return ajf(); }
    public string GetStorageFolder() { return ajf(); }

    public string Workpath
    {
        get { return ajf(); }
    }
    #endregion

    /// <summary>
    /// Ordner des zuletzt geöffneten Projekts; dort beginnt die Ordnerauswahl.
    /// </summary>
    public string ajg()
    {
        return AppEnvironment2.nt().gbf();
    }

    #region Optionen aus der Registry
    public void SetOption1(string value) { _option1 = value; }
    public void SetOption2(string value) { _option2 = value; }
    public void SetOption3(string value) { _option3 = value; }
    public void SetOption4(string value) { _option4 = value; }
    public void SetOption5(string value) { _option5 = value; }
    public void SetOption6(string value) { _option6 = value; }
    public void SetOption7(string value) { _option7 = value; }
    public void SetOption8(string value) { _option8 = value; }
    #endregion
}
