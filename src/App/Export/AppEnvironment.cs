namespace App.Export
{
    /// <summary>
    /// Access to the settings (SettingsStore). Their slot is ContextHolder; what is set here
    /// ContextHolder.GetCurrent() reads, and the other way round.
    /// </summary>
    public static class AppEnvironment
    {
        public static void SetCurrent(SettingsStore value)
        {
            ContextHolder.SetCurrent(value);
        }

        public static SettingsStore Current() { return ContextHolder.GetCurrent(); }
        public static SettingsStore GetCurrent() { return ContextHolder.GetCurrent(); }
        public static SettingsStore Instance() { return ContextHolder.GetCurrent(); }
        public static SettingsStore GetInstance() { return ContextHolder.GetCurrent(); }
    }
}
