/*
 * Every call here is passed on to the SessionState held by AppEnvironment2, which is looked up
 * again on each call. This class therefore keeps no values of its own and always works on
 * whichever session was set last. The session has to be set first with
 * AppEnvironment2.SetInstance; until then Instance() returns null and every member here throws a
 * NullReferenceException.
 */
using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// The session under its second name. All values are held in the one SessionState of
    /// AppEnvironment2; this class only passes them on.
    /// </summary>
    public sealed class AppSession
    {
        /// <summary>
        /// The single instance is created when the class is first used and is never replaced.
        /// </summary>
        private static readonly AppSession _instanz = new AppSession();

        /// <summary>
        /// The constructor is private, so the instance in _instanz is the only one, and the four
        /// accessors below all return it.
        /// </summary>
        private AppSession()
        {
        }

        public static AppSession Instance() { return _instanz; }
        public static AppSession GetInstance() { return _instanz; }
        public static AppSession Current() { return _instanz; }
        public static AppSession GetCurrent() { return _instanz; }

        #region Projektordner
        /// <summary>
        /// Project-folder reads and writes both go to the current session, so a folder set here is
        /// seen by any other code that uses that session.
        /// </summary>
        public string GetProjectFolder() { return AppEnvironment2.Instance().GetProjectFolder(); }
        public void SetProjectFolder(string value) { AppEnvironment2.Instance().SetProjectFolder(value); }

        /// <summary>
        /// All seven names return the same project folder; none of them reads a setting of its own.
        /// </summary>
        public string GetProjectDirectory() { return GetProjectFolder(); }
        public string GetProjectPath() { return GetProjectFolder(); }
        public string GetDataFolder() { return GetProjectFolder(); }
        public string GetAppDirectory() { return GetProjectFolder(); }
        public string GetApplicationFolderPath() { return GetProjectFolder(); }
        public string GetDocumentFolder() { return GetProjectFolder(); }
        public string GetDownloadFolder() { return GetProjectFolder(); }
        #endregion

        public DocumentTreeItem GetSelectedItem() { return AppEnvironment2.Instance().GetSelectedItem(); }

        public List<RecentFileEntry> GetRecentFiles() { return AppEnvironment2.Instance().GetRecentFiles(); }

        #region BMK
        /// <summary>
        /// The four BMK values are read from and written to the session in pairs under the same
        /// names.
        /// </summary>
        public string GetVorBmk() { return AppEnvironment2.Instance().GetVorBmk(); }
        public string GetBmk() { return AppEnvironment2.Instance().GetBmk(); }
        public string GetAnlageBmk() { return AppEnvironment2.Instance().GetAnlageBmk(); }
        public string GetAnlageGewerk() { return AppEnvironment2.Instance().GetAnlageGewerk(); }

        public void SetVorBmk(string value) { AppEnvironment2.Instance().SetVorBmk(value); }
        public void SetBmk(string value) { AppEnvironment2.Instance().SetBmk(value); }
        public void SetAnlageBmk(string value) { AppEnvironment2.Instance().SetAnlageBmk(value); }
        public void SetAnlageGewerk(string value) { AppEnvironment2.Instance().SetAnlageGewerk(value); }

        #endregion

        #region Benennungsregeln
        /// <summary>
        /// These names differ from the session methods they call: Auswahl maps to Ext_Xml_Alt, Bild
        /// to Ext_Xml_Funktion, Text to Ext_Xml_Schaltzeichen and Erweiterte to
        /// Ext_Xml_Schaltzeichen_Unter.
        /// </summary>
        public List<TemplateToken> GetAllAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Alt(); }
        public List<TemplateToken> GetAllBildAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Funktion(); }
        public List<TemplateToken> GetAllTextAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Schaltzeichen(); }
        public List<TemplateToken> GetAllErweiterteAuswahlEinstellungen() { return AppEnvironment2.Instance().Ext_Xml_Schaltzeichen_Unter(); }
        #endregion
    }
}
