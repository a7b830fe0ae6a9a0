/*
 * Holds the catalogue's selection lists as private fields behind Get/Set method pairs, and many
 * fields also have one or more alias getters that return the same field. Setters store the list
 * reference they are given, and getters hand back that stored reference, so every name for a field
 * sees the same list. The two exceptions are SetProductGroups and SetCatalogEntries, which copy
 * their argument into a new list of the base record type. Every field starts null except
 * _kostenstellen.
 */
using System.Collections.Generic;

namespace App.Export
{
    /// <summary>
    /// The selection lists from RH.xml and the function list from RG.xml. LoadData and LoadCatalog
    /// create a new instance on every read (CatalogStore.SetContext / DataRepository.SetInstance)
    /// and fill it; the windows read the same lists under their names.
    /// </summary>
    public sealed class CatalogContext
    {
        /// <summary>
        /// Each list stays null until its setter runs. A caller that adds to a returned list
        /// changes what every later call to that field's getters returns.
        /// </summary>
        private List<string> _allgemein;
        private List<string> _rhFiles;
        private List<string> _rhHealth;
        private List<string> _rhPsole;
        private List<string> _rhLrStatus;
        private List<string> _vdiNis;
        private List<string> _vdi11;
        private List<string> _vdi12;
        private List<string> _vdi13;
        private List<string> _vdi14;
        private List<string> _versions;
        private List<string> _vdi16;
        private List<string> _vdi17;
        private List<string> _vdi18;
        private List<string> _vdi19;
        private List<string> _vdi20;
        private List<string> _vdi21;
        private List<string> _vdi22;
        private List<string> _vdi23;
        private List<string> _vdi24;
        private List<string> _vdi25;
        private List<string> _files;
        private List<string> _vdi26;
        private List<string> _health;
        private List<string> _psole;
        private List<string> _lrStatus;
        private List<string> _nis;
        private List<string> _offen;
        private List<string> _bdDisk;
        private List<string> _klassic9;
        private List<string> _rLog;
        private List<string> _rLogX;
        private List<string> _lastZuweisung;
        private List<string> _unknown;
        private List<string> _rpex;
        private List<string> _kasse;
        private List<string> _misc;
        private List<string> _rdsAudit;
        private List<string> _licenceRpex;
        private List<string> _software;
        // No reader resets the Kostenstellen; they collect in this list.
        private List<string> _kostenstellen = new List<string>();
        /// <summary>
        /// These two hold record objects rather than strings, and each has a second setter that
        /// takes a list of a derived element type and copies it.
        /// </summary>
        private List<FeatureRecord> _produktgruppen;
        private List<VdiRecord> _funktionsliste;

        /// <summary>
        /// Every field but _kostenstellen is left null, so a getter called before its setter
        /// returns null.
        /// </summary>
        public CatalogContext()
        {
            // Empty constructor
        }

        /// <summary>
        /// Both setters write _allgemein, so whichever runs last wins.
        /// </summary>
        public void SetAllgemein(List<string> value) { _allgemein = value; }
        public void SetGeneralList(List<string> value) { _allgemein = value; }

        /// <summary>
        /// The setter does not copy the caller's list, so later changes the caller makes to it show
        /// through GetRhFiles too.
        /// </summary>
        public List<string> GetRhFiles() { return _rhFiles; }
        public void SetRhFiles(List<string> value) { _rhFiles = value; }

        public List<string> GetRhHealth() { return _rhHealth; }
        public void SetRhHealth(List<string> value) { _rhHealth = value; }

        public List<string> GetRhPsole() { return _rhPsole; }
        public void SetRhPsole(List<string> value) { _rhPsole = value; }

        public List<string> GetRhLrStatus() { return _rhLrStatus; }
        public void SetRhLrStatus(List<string> value) { _rhLrStatus = value; }

        public List<string> GetVdiNis() { return _vdiNis; }
        public void SetVdiNis(List<string> value) { _vdiNis = value; }
        /// <summary>
        /// GetSigns reads the same field as GetVdiNis, so both return the list last passed to
        /// SetVdiNis, or null.
        /// </summary>
        public List<string> GetSigns() { return _vdiNis; }

        public List<string> GetVdi11() { return _vdi11; }
        public void SetVdi11(List<string> value) { _vdi11 = value; }
        /// <summary>
        /// This is a second name for _vdi11, so it always returns the same list as GetVdi11.
        /// </summary>
        public List<string> GetFunctions() { return _vdi11; }

        public List<string> GetVdi12() { return _vdi12; }
        public void SetVdi12(List<string> value) { _vdi12 = value; }

        public List<string> GetVdi13() { return _vdi13; }
        public void SetVdi13(List<string> value) { _vdi13 = value; }

        public List<string> GetVdi14() { return _vdi14; }
        public void SetVdi14(List<string> value) { _vdi14 = value; }

        public List<string> GetVersions() { return _versions; }
        public void SetVersions(List<string> value) { _versions = value; }

        public List<string> GetVdi16() { return _vdi16; }
        public void SetVdi16(List<string> value) { _vdi16 = value; }

        public List<string> GetVdi17() { return _vdi17; }
        public void SetVdi17(List<string> value) { _vdi17 = value; }

        public List<string> GetVdi18() { return _vdi18; }
        public void SetVdi18(List<string> value) { _vdi18 = value; }

        public List<string> GetVdi19() { return _vdi19; }
        public void SetVdi19(List<string> value) { _vdi19 = value; }

        public List<string> GetVdi20() { return _vdi20; }
        public void SetVdi20(List<string> value) { _vdi20 = value; }
        /// <summary>
        /// GetTypes here and GetProtocols below return _vdi20 and _vdi21, and no alias in this
        /// class has storage of its own.
        /// </summary>
        public List<string> GetTypes() { return _vdi20; }

        public List<string> GetVdi21() { return _vdi21; }
        public void SetVdi21(List<string> value) { _vdi21 = value; }
        public List<string> GetProtocols() { return _vdi21; }

        public List<string> GetVdi22() { return _vdi22; }
        public void SetVdi22(List<string> value) { _vdi22 = value; }

        public List<string> GetVdi23() { return _vdi23; }
        public void SetVdi23(List<string> value) { _vdi23 = value; }

        public List<string> GetVdi24() { return _vdi24; }
        public void SetVdi24(List<string> value) { _vdi24 = value; }

        public List<string> GetVdi25() { return _vdi25; }
        public void SetVdi25(List<string> value) { _vdi25 = value; }

        public List<string> GetFiles() { return _files; }
        public void SetFiles(List<string> value) { _files = value; }
        public List<string> GetCategories() { return _files; }

        public void SetVdi26(List<string> value) { _vdi26 = value; }

        public List<string> GetHealth() { return _health; }
        public void SetHealth(List<string> value) { _health = value; }
        public List<string> GetModes() { return _health; }

        public List<string> GetPsole() { return _psole; }
        public void SetPsole(List<string> value) { _psole = value; }
        public List<string> GetSubtypes() { return _psole; }

        public List<string> GetLrStatus() { return _lrStatus; }
        public void SetLrStatus(List<string> value) { _lrStatus = value; }
        public List<string> GetRegions() { return _lrStatus; }

        public List<string> GetNis() { return _nis; }
        public void SetNis(List<string> value) { _nis = value; }
        public List<string> GetLanguages() { return _nis; }

        public List<string> GetOffen() { return _offen; }
        public void SetOffen(List<string> value) { _offen = value; }
        public List<string> GetSecondaryModes() { return _offen; }

        public List<string> GetBdDisk() { return _bdDisk; }
        public void SetBdDisk(List<string> value) { _bdDisk = value; }

        public List<string> GetKlassic9() { return _klassic9; }
        public void SetKlassic9(List<string> value) { _klassic9 = value; }

        public List<string> GetRLog() { return _rLog; }
        public void SetRLog(List<string> value) { _rLog = value; }

        public List<string> GetRLogX() { return _rLogX; }
        public void SetRLogX(List<string> value) { _rLogX = value; }
        /// <summary>
        /// GetPlatforms reads _rLogX, not _rLog; the two fields are independent lists with separate
        /// setters.
        /// </summary>
        public List<string> GetPlatforms() { return _rLogX; }

        public List<string> GetLastZuweisung() { return _lastZuweisung; }
        public void SetLastZuweisung(List<string> value) { _lastZuweisung = value; }
        public List<string> GetStatuses() { return _lastZuweisung; }

        public List<string> GetUnknown() { return _unknown; }
        public void SetUnknown(List<string> value) { _unknown = value; }
        public List<string> GetGroups() { return _unknown; }

        public List<string> GetRpex() { return _rpex; }
        public void SetRpex(List<string> value) { _rpex = value; }
        public List<string> GetTags() { return _rpex; }

        public List<string> GetKasse() { return _kasse; }
        public void SetKasse(List<string> value) { _kasse = value; }
        public List<string> GetKinds() { return _kasse; }

        public void SetMisc(List<string> value) { _misc = value; }

        public List<string> GetRdsAudit() { return _rdsAudit; }
        public void SetRdsAudit(List<string> value) { _rdsAudit = value; }
        public List<string> GetFileTypes() { return _rdsAudit; }

        /// <summary>
        /// arn is an overload pair. The parameterless form reads _licenceRpex and the one-argument
        /// form writes it, the same field as GetLicenceRpex and SetLicenceRpex.
        /// </summary>
        public List<string> arn() { return _licenceRpex; }
        public void arn(List<string> value) { _licenceRpex = value; }
        public List<string> GetLicenceRpex() { return _licenceRpex; }
        public void SetLicenceRpex(List<string> value) { _licenceRpex = value; }

        public List<string> GetSoftware() { return _software; }
        public void SetSoftware(List<string> value) { _software = value; }

        /// <summary>
        /// Both getters return the one list created with the instance. No setter replaces it, so it
        /// is never null and its entries last as long as this CatalogContext.
        /// </summary>
        public List<string> GetKostenstellen() { return _kostenstellen; }
        public List<string> GetCostCenters() { return _kostenstellen; }

        #region Produktgruppen
        /// <summary>
        /// Three getters, GetProduktgruppen, GetProductGroups and GetFeatureRecords, all return
        /// _produktgruppen.
        /// </summary>
        public List<FeatureRecord> GetProduktgruppen() { return _produktgruppen; }
        /// <summary>
        /// This stores the list as given, unlike SetProductGroups, which builds a new one.
        /// </summary>
        public void SetProduktgruppen(List<FeatureRecord> value) { _produktgruppen = value; }
        public List<FeatureRecord> GetProductGroups() { return _produktgruppen; }
        public List<FeatureRecord> GetFeatureRecords() { return _produktgruppen; }

        // LoadData passes a new, empty list; the entries end up in the same list as with GetProduktgruppen.
        public void SetProductGroups(List<ProductGroupItem> value)
        {
            // The List<T> constructor copies the elements present at this moment into a fresh
            // list, so the stored list is not the argument. An empty argument stores an empty
            // list, and items added to the argument afterwards do not appear in it. The element
            // objects are shared, not cloned, and a null argument throws ArgumentNullException.
            _produktgruppen = new List<FeatureRecord>(value);
        }
        #endregion

        #region Funktionsliste
        /// <summary>
        /// Five getters return _funktionsliste: this one and the four below.
        /// </summary>
        public List<VdiRecord> GetFunktionsliste() { return _funktionsliste; }
        /// <summary>
        /// This stores the reference as given, whereas SetCatalogEntries copies.
        /// </summary>
        public void SetFunktionsliste(List<VdiRecord> value) { _funktionsliste = value; }
        public List<VdiRecord> GetCatalogEntries() { return _funktionsliste; }
        public List<VdiRecord> GetFunctionList() { return _funktionsliste; }
        public List<VdiRecord> GetFunctionCatalog() { return _funktionsliste; }
        public List<VdiRecord> GetVdiRecords() { return _funktionsliste; }

        public void SetCatalogEntries(List<CatalogEntry> value)
        {
            // This is the same copy as in SetProductGroups. A list of three CatalogEntry objects
            // becomes a new List<VdiRecord> holding those same three objects, which works because
            // CatalogEntry derives from VdiRecord. Entries added to the argument afterwards are
            // not seen here.
            _funktionsliste = new List<VdiRecord>(value);
        }
        #endregion
    }
}
