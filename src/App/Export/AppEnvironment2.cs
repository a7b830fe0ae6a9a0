namespace App.Export
{
    /// <summary>
    /// Holds the one session (cu). ExportWindow2 creates it in its constructor with nt(new cu());
    /// all other accessors (Instance, GetInstance, Current, Default, ...) return the same one.
    /// </summary>
    public static class AppEnvironment2
    {
        private static cu _sitzung;

        public static cu nt(cu value)
        {
            _sitzung = value;
            return _sitzung;
        }

        public static cu nt()
        {
            return _sitzung;
        }

        public static cu Instance() { return _sitzung; }
        public static cu GetInstance() { return _sitzung; }
        public static cu getInstance() { return _sitzung; }
        public static cu Current() { return _sitzung; }
        public static cu GetCurrent() { return _sitzung; }

        public static cu Default
        {
            get { return _sitzung; }
        }
    }
}
