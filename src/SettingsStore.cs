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
    /// written here are read back through GetDataPath(), so both give the one data folder.
    /// </summary>
    public string GetBaseDirectory()
    {
        return GetDataPath();
    }
    public void SetBaseDirectory(string value)
    {
        _programmPfad = value;
    }

    public string GetBasePath() { return GetBaseDirectory(); }
    public string GetAppDirectory() { return GetBaseDirectory(); }
    public string GetAppDataFolder() { return GetBaseDirectory(); }
    public string GetApplicationPath() { return GetBaseDirectory(); }
    public string GetProgramPath() { return GetBaseDirectory(); }
    public string GetProgramDirectory() { return GetBaseDirectory(); }
    public string GetTemplateFolder() { return GetBaseDirectory(); }
    public string GetTemplateDirectory() { return GetBaseDirectory(); }
    public string GetDataDirectory() { return GetBaseDirectory(); }
    public string GetExportFolder() { return GetBaseDirectory(); }
    #endregion

    #region Datenordner
    /// <summary>
    /// Data folder with the catalogue. Without a registry entry it is the program folder.
    /// </summary>
    public string GetDataPath()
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

    public string GetDataFolder() { return GetDataPath(); }
    public string GetProjectFolder() { return GetDataPath(); }
    public string GetProjectFolderPath() { return GetDataPath(); }
    public string GetStorageFolder() { return GetDataPath(); }

    public string Workpath
    {
        get { return GetDataPath(); }
    }
    #endregion

    /// <summary>
    /// Folder of the last opened project; the folder selection starts there.
    /// </summary>
    public string GetLastProjectFolder()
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
