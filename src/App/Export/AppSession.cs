using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// The session under its second name. All values are held in the one SessionState of
    /// AppEnvironment2; this class only passes them on.
    /// </summary>
    public sealed class AppSession
    {
        private static readonly AppSession _instanz = new AppSession();

        private AppSession()
        {
        }

        public static AppSession Instance() { return _instanz; }
        public static AppSession GetInstance() { return _instanz; }
        public static AppSession Current() { return _instanz; }
        public static AppSession GetCurrent() { return _instanz; }

        #region Projektordner
        public string GetProjectFolder() { return AppEnvironment2.Instance().GetProjectFolder(); }
        public void SetProjectFolder(string value) { AppEnvironment2.Instance().SetProjectFolder(value); }

        public string GetProjectDirectory() { return GetProjectFolder(); }
        public string GetProjectPath() { return GetProjectFolder(); }
        public string GetDataFolder() { return GetProjectFolder(); }
        public string GetAppDirectory() { return GetProjectFolder(); }
        public string GetApplicationFolderPath() { return GetProjectFolder(); }
        public string GetDocumentFolder() { return GetProjectFolder(); }
        public string GetDownloadFolder() { return GetProjectFolder(); }
        #endregion

        public DocumentTreeItem GetSelectedItem() { return AppEnvironment2.Instance().GetSelectedItem(); }

        public List<RecentFileEntry> gbj() { return AppEnvironment2.Instance().gbj(); }
        public List<RecentFileEntry> GetRecentFiles() { return gbj(); }

        #region BMK
        public string gbs() { return AppEnvironment2.Instance().gbs(); }
        public string gbu() { return AppEnvironment2.Instance().gbu(); }
        public string gbv() { return AppEnvironment2.Instance().gbv(); }
        public string gbw() { return AppEnvironment2.Instance().gbw(); }

        public void bdi(string value) { AppEnvironment2.Instance().bdi(value); }
        public void bdj(string value) { AppEnvironment2.Instance().bdj(value); }
        public void bdk(string value) { AppEnvironment2.Instance().bdk(value); }
        public void bdl(string value) { AppEnvironment2.Instance().bdl(value); }

        public void SetVorBmk(string value) { bdi(value); }
        public void SetBmk(string value) { bdj(value); }
        public void SetAnlageBmk(string value) { bdk(value); }
        public void SetAnlageGewerk(string value) { bdl(value); }
        #endregion

        #region Benennungsregeln
        public List<TemplateToken> GetAllAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Alt(); }
        public List<TemplateToken> GetAllBildAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Funktion(); }
        public List<TemplateToken> GetAllTextAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Schaltzeichen(); }
        public List<TemplateToken> GetAllErweiterteAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Schaltzeichen_Unter(); }
        #endregion
    }
}
