using App.Export;

/// <summary>
/// Program settings: the program folder (from the start) and the data folder with the catalogue
/// (from the registry). LoadSettings creates a new instance on every load and puts it into
/// ContextHolder.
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
        // Empty constructor
    }

    #region Programmordner
    /// <summary>
    /// Folder of the program's files (data, templates, libraries), ending with a separator. Files
    /// written here are read back through ajf(), so both give the one data folder.
    /// </summary>
    public string aje()
    {
        return ajf();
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
    /// Data folder with the catalogue. Without a registry entry it is the program folder.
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
    /// Folder of the last opened project; the folder selection starts there.
    /// </summary>
    public string ajg()
    {
        return AppEnvironment2.Instance().GetProjectFolder();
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
