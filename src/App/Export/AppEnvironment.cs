namespace App.Export
{
    /// <summary>
    /// Zugriff auf die Einstellungen (SettingsStore). Der Platz dafür ist ContextHolder; was hier
    /// gesetzt wird, liest ContextHolder.GetCurrent() und umgekehrt.
    /// </summary>
    public static class AppEnvironment
    {
        public static void SetCurrent(SettingsStore value)
        {
            ContextHolder.SetCurrent(value);
        }

        public static SettingsStore GetCurrent() { return ContextHolder.GetCurrent(); }
        public static SettingsStore Current() { return ContextHolder.GetCurrent(); }
        public static SettingsStore rq() { return ContextHolder.GetCurrent(); }
        public static SettingsStore Instance() { return ContextHolder.GetCurrent(); }
        public static SettingsStore GetInstance() { return ContextHolder.GetCurrent(); }
    }
}
