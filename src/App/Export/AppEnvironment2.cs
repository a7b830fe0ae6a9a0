namespace App.Export
{
    /// <summary>
    /// Hält die eine Sitzung (cu). ExportWindow2 legt sie im Konstruktor mit nt(new cu()) an;
    /// alle anderen Zugriffe (Instance, GetInstance, Current, Default, ...) liefern dieselbe.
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
