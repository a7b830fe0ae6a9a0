namespace App.Export
{
    /// <summary>
    /// Holds the one session (SessionState). ExportWindow2 creates it in its constructor with
    /// SetInstance(new SessionState()); all accessors (Instance, GetInstance, Current, Default, ...)
    /// return the same one.
    /// </summary>
    public static class AppEnvironment2
    {
        private static SessionState _sitzung;

        public static SessionState SetInstance(SessionState value)
        {
            _sitzung = value;
            return _sitzung;
        }

        public static SessionState Instance() { return _sitzung; }
        public static SessionState GetInstance() { return _sitzung; }
        public static SessionState getInstance() { return _sitzung; }
        public static SessionState Current() { return _sitzung; }
        public static SessionState GetCurrent() { return _sitzung; }

        public static SessionState Default
        {
            get { return _sitzung; }
        }
    }
}
