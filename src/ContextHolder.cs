/// <summary>
/// Keeps one shared SettingsStore, null until SetCurrent stores one, which GetCurrent then returns.
/// </summary>
public static class ContextHolder
{
    private static SettingsStore _settingsStore = null;

    public static SettingsStore GetCurrent()
    {
        return _settingsStore;
    }

    public static void SetCurrent(SettingsStore value)
    {
        _settingsStore = value;
    }
}
