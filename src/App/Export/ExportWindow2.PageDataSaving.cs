/*
 * Saves the window's export data into an SQLite database, and reads and writes the project tree of
 * the chosen project folder. ExportDatabase opens the database at the given path. Inside one
 * transaction and with one reused command, it inserts a row per item of seven collections in a
 * fixed order, each with its own statement text and parameter list taken from resource strings,
 * then commits. OnBrowseClick empties the canvas, lets the user pick a folder, stores it in
 * AppSession and, if the project file exists there, calls OpenProject, which rebuilds ItemTree
 * through the recursive ReadTreeItem and then calls LoadTree. SaveTree goes the other way through
 * the recursive WriteTreeItem, and both paths build the file path from the folder held in
 * AppSession plus the same resource suffix.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.IO;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Data.SQLite;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Linq;

namespace App.Export {
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow {



        /// <summary>
        /// Writes all seven collections or none of them: every insert runs inside one transaction,
        /// and any exception before Commit leaves the transaction uncommitted, so disposing it
        /// rolls back the rows already inserted in this call. The exception does not reach the
        /// caller; it is shown in a message box and the method returns normally. An empty
        /// collection simply adds no rows, and the commit still happens.
        /// </summary>
        public void ExportDatabase(string databasePath) {
            // The connection string is the resource format string with databasePath substituted
            // through string.Format, so databasePath fills the format's placeholder.
            using (SQLiteConnection connection = new SQLiteConnection(string.Format(Resources.sj(1641614835), databasePath))) {
                // With ParseViaFramework set, System.Data.SQLite parses the connection string with
                // the framework's connection-string rules instead of its own parser. This affects
                // how quotes or semicolons inside databasePath are read.
                connection.ParseViaFramework = true;
                try {
                    // A failure to open the file throws here and goes straight to the catch block,
                    // before any command or transaction exists.
                    connection.Open();

                    // One command serves every insert of every section; only its CommandText and
                    // Parameters are replaced per item. It is created before the transaction and
                    // is never given it explicitly. Its statements run on the same connection
                    // between BeginTransaction and Commit.
                    using (SQLiteCommand command = new SQLiteCommand(connection)) {
                        // Disposing this transaction without reaching Commit rolls back every row
                        // inserted so far, which is what gives the all-or-nothing result.
                        using (var transaction = connection.BeginTransaction()) {
                            #region Argetriebsmittel
                            // One row per equipment item, with ten bound values.
                            foreach (var item in equipment) {
                                // The statement text is two resource strings joined; it is rebuilt
                                // on every pass with the same result each time.
                                string sql = Resources.sj(1641614617);
                                sql += Resources.sj(1641616061);

                                command.CommandText = sql;
                                // Clearing is required because the command is shared. Without it,
                                // the parameters of the previous item, or of the previous section,
                                // would stay attached, and AddWithValue would add a second
                                // parameter under a name already present.
                                command.Parameters.Clear();
                                // Every section binds its first two values under the same two
                                // resource names, the page id first and the item's own id second,
                                // so every row carries the page it belongs to.
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.SeitenID);
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.BetriebsmittelID);
                                command.Parameters.AddWithValue(Resources.sj(1641615957), item.Vorzeichen);
                                command.Parameters.AddWithValue(Resources.sj(1641615943), item.Zähler);
                                command.Parameters.AddWithValue(Resources.sj(1641615989), item.Funktionstext);
                                command.Parameters.AddWithValue(Resources.sj(1641616282), item.Graviertext);
                                command.Parameters.AddWithValue(Resources.sj(1641616269), item.Montageort);
                                command.Parameters.AddWithValue(Resources.sj(1641616319), item.TechnischeAngabe);
                                command.Parameters.AddWithValue(Resources.sj(1641616295), item.L_Anlage);
                                command.Parameters.AddWithValue(Resources.sj(1641616341), item.L_Anlagenbeschreibung);

                                // The affected-row count is not checked; a failing insert throws
                                // and ends the whole export through the catch block.
                                command.ExecuteNonQuery();
                            }
                            #endregion
                            #region Datenpunkte
                            // One row per data point, with 95 bound values: 14 taken from the
                            // item, one generated GUID and 80 empty strings.
                            foreach (var item in dataPoints) {
                                string sql = Resources.sj(1641616368);
                                sql += Resources.sj(1641615831);

                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.SeitenID);
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.DatenpunktID);
                                // A new random GUID is created for each row, in its standard
                                // 36-character hyphenated text form. Exporting the same data point
                                // twice therefore yields two different values here.
                                command.Parameters.AddWithValue(Resources.sj(1641617283), Guid.NewGuid().ToString());
                                command.Parameters.AddWithValue(Resources.sj(1641617333), item.Art);
                                command.Parameters.AddWithValue(Resources.sj(1641617312), item.Kommunikation);
                                command.Parameters.AddWithValue(Resources.sj(1641617365), item.Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641617349), item.FunktionKurz);
                                command.Parameters.AddWithValue(Resources.sj(1641617385), item.Signal);
                                // Vorzeichen and Zähler are bound under the same parameter names
                                // as in the equipment section, so both statements must use those
                                // names.
                                command.Parameters.AddWithValue(Resources.sj(1641615957), item.Vorzeichen);
                                command.Parameters.AddWithValue(Resources.sj(1641615943), item.Zähler);
                                command.Parameters.AddWithValue(Resources.sj(1641617383), item.Typ);
                                command.Parameters.AddWithValue(Resources.sj(1641617170), item.Bemerkung);
                                command.Parameters.AddWithValue(Resources.sj(1641617155), item.Sonstiges);
                                command.Parameters.AddWithValue(Resources.sj(1641617204), item.Funktion_Funktionsliste);
                                command.Parameters.AddWithValue(Resources.sj(1641617184), item.Zusatzfeld);

                                // From here on, each parameter is bound to string.Empty, an empty
                                // text value and not a database NULL. There are 80 such parameters
                                // in this section, each under its own resource name.
                                command.Parameters.AddWithValue(Resources.sj(1641617244), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617227), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617274), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617257), string.Empty);

                                // This run of 76 empty values continues to the end of the list.
                                // Adding or removing one here only changes what is bound; the
                                // statement text must name the same parameters.
                                command.Parameters.AddWithValue(Resources.sj(1641616536), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616535), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616518), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616565), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616548), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616595), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616579), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616627), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616611), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616403), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616387), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616435), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616419), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616467), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616451), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616499), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616483), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616787), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616771), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616819), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616803), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616851), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616835), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616883), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616867), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616659), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616643), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616691), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616675), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616723), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616707), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616755), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641616739), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618067), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618051), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618099), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618083), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618131), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618115), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618163), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618147), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617939), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617923), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617971), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617955), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618003), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617987), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618035), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618019), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618323), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618307), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618355), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618339), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618387), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618371), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618419), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618403), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618195), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618179), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618227), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618211), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618259), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618243), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618291), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641618275), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617555), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617539), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617587), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617571), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617619), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617603), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617651), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617635), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617427), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617411), string.Empty);
                                command.Parameters.AddWithValue(Resources.sj(1641617459), string.Empty);

                                // Runs once per data point after all 95 parameters have been
                                // bound.
                                command.ExecuteNonQuery();
                            }
                            #endregion

                            #region Artikel
                            // One row per article, with 51 bound values. The second SQL fragment
                            // and the parameter list are identical to the Lvs section below. Only
                            // the first fragment differs, so a change to either list has to match
                            // that shared fragment.
                            foreach (var item in articles) {
                                string sql = Resources.sj(1641617443);
                                sql += Resources.sj(1641619144);

                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.SeitenID);
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.ArtikelID);
                                command.Parameters.AddWithValue(Resources.sj(1641619266), item.Produktgruppe);
                                command.Parameters.AddWithValue(Resources.sj(1641619319), item.Bezeichnung);
                                command.Parameters.AddWithValue(Resources.sj(1641618586), item.Beschreibung);
                                command.Parameters.AddWithValue(Resources.sj(1641618574), item.Menge);
                                command.Parameters.AddWithValue(Resources.sj(1641618619), item.Hersteller);
                                command.Parameters.AddWithValue(Resources.sj(1641618605), item.HerstellerKurz);
                                command.Parameters.AddWithValue(Resources.sj(1641618643), item.Lieferant);
                                command.Parameters.AddWithValue(Resources.sj(1641618628), item.Bestellnummer);
                                command.Parameters.AddWithValue(Resources.sj(1641618665), item.EAN);
                                command.Parameters.AddWithValue(Resources.sj(1641618660), item.Datenblatt);
                                // Bool properties are stored as one of two resource strings: the
                                // first when true, the second when false. The same pair is used
                                // for Schein, Verbraucher and the three file flags, so all of
                                // these columns hold the same two text values.
                                command.Parameters.AddWithValue(Resources.sj(1641618454), item.Bauseits ? Resources.sj(1641618482) : Resources.sj(1641618438));
                                command.Parameters.AddWithValue(Resources.sj(1641618477), item.LvKurz);
                                command.Parameters.AddWithValue(Resources.sj(1641618523), item.LvLang);
                                command.Parameters.AddWithValue(Resources.sj(1641618505), item.ZF1);
                                command.Parameters.AddWithValue(Resources.sj(1641618500), item.ZF2);

                                command.Parameters.AddWithValue(Resources.sj(1641617170), item.Bemerkung);
                                command.Parameters.AddWithValue(Resources.sj(1641617155), item.Sonstiges);
                                // Schein goes through the same true/false pair as Bauseits.
                                command.Parameters.AddWithValue(Resources.sj(1641618559), item.Schein ? Resources.sj(1641618482) : Resources.sj(1641618438));

                                command.Parameters.AddWithValue(Resources.sj(1641618541), item.Einheit);
                                // AddWithValue takes the parameter type from the runtime type of
                                // each value, so EP and the other non-string properties are bound
                                // with whatever type the item exposes.
                                command.Parameters.AddWithValue(Resources.sj(1641618844), item.EP);
                                command.Parameters.AddWithValue(Resources.sj(1641618838), item.Bereich);
                                command.Parameters.AddWithValue(Resources.sj(1641618821), item.Positionsart);
                                command.Parameters.AddWithValue(Resources.sj(1641618857), item.Datei1Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618911), item.Datei1Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618881), item.Datei2Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618935), item.Datei2Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618713), item.Datei3Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618703), item.Datei3Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618737), item.Datei4Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618727), item.Datei4Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641617365), item.Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618761), item.Spannung);
                                command.Parameters.AddWithValue(Resources.sj(1641618809), item.Strom);
                                command.Parameters.AddWithValue(Resources.sj(1641618806), item.Leistung);
                                // FX1 to FX15 are bound in order, each under its own name. The Lvs
                                // section repeats the same fifteen names.
                                command.Parameters.AddWithValue(Resources.sj(1641618790), item.FX1);
                                command.Parameters.AddWithValue(Resources.sj(1641620113), item.FX2);
                                command.Parameters.AddWithValue(Resources.sj(1641620108), item.FX3);
                                command.Parameters.AddWithValue(Resources.sj(1641620103), item.FX4);
                                command.Parameters.AddWithValue(Resources.sj(1641620146), item.FX5);
                                command.Parameters.AddWithValue(Resources.sj(1641620141), item.FX6);
                                command.Parameters.AddWithValue(Resources.sj(1641620184), item.FX7);
                                command.Parameters.AddWithValue(Resources.sj(1641620179), item.FX8);
                                command.Parameters.AddWithValue(Resources.sj(1641620174), item.FX9);
                                command.Parameters.AddWithValue(Resources.sj(1641620217), item.FX10);
                                command.Parameters.AddWithValue(Resources.sj(1641620213), item.FX11);
                                command.Parameters.AddWithValue(Resources.sj(1641620193), item.FX12);
                                command.Parameters.AddWithValue(Resources.sj(1641619997), item.FX13);
                                command.Parameters.AddWithValue(Resources.sj(1641619977), item.FX14);
                                command.Parameters.AddWithValue(Resources.sj(1641619973), item.FX15);

                                // Runs once per article after all 51 parameters have been bound.
                                command.ExecuteNonQuery();
                            }
                            #endregion
                            #region Lvs
                            // Each entry of ArticleGroupExports is inserted with the same 51
                            // parameters, in the same order and under the same names, as an
                            // article. Only the first fragment of the statement is different.
                            foreach (var item in ArticleGroupExports) {
                                // This first fragment is what separates these rows from the
                                // article rows; the appended second fragment is the one the
                                // article section also uses.
                                string sql = Resources.sj(1641620017);
                                sql += Resources.sj(1641619144);

                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.SeitenID);
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.ArtikelID);
                                command.Parameters.AddWithValue(Resources.sj(1641619266), item.Produktgruppe);
                                command.Parameters.AddWithValue(Resources.sj(1641619319), item.Bezeichnung);
                                command.Parameters.AddWithValue(Resources.sj(1641618586), item.Beschreibung);
                                command.Parameters.AddWithValue(Resources.sj(1641618574), item.Menge);
                                command.Parameters.AddWithValue(Resources.sj(1641618619), item.Hersteller);
                                command.Parameters.AddWithValue(Resources.sj(1641618605), item.HerstellerKurz);
                                command.Parameters.AddWithValue(Resources.sj(1641618643), item.Lieferant);
                                command.Parameters.AddWithValue(Resources.sj(1641618628), item.Bestellnummer);
                                command.Parameters.AddWithValue(Resources.sj(1641618665), item.EAN);
                                command.Parameters.AddWithValue(Resources.sj(1641618660), item.Datenblatt);
                                // Uses the same true/false text pair as everywhere else in the
                                // export.
                                command.Parameters.AddWithValue(Resources.sj(1641618454), item.Bauseits ? Resources.sj(1641618482) : Resources.sj(1641618438));
                                command.Parameters.AddWithValue(Resources.sj(1641618477), item.LvKurz);
                                command.Parameters.AddWithValue(Resources.sj(1641618523), item.LvLang);
                                command.Parameters.AddWithValue(Resources.sj(1641618505), item.ZF1);
                                command.Parameters.AddWithValue(Resources.sj(1641618500), item.ZF2);

                                command.Parameters.AddWithValue(Resources.sj(1641617170), item.Bemerkung);
                                command.Parameters.AddWithValue(Resources.sj(1641617155), item.Sonstiges);
                                command.Parameters.AddWithValue(Resources.sj(1641618559), item.Schein ? Resources.sj(1641618482) : Resources.sj(1641618438));

                                command.Parameters.AddWithValue(Resources.sj(1641618541), item.Einheit);
                                command.Parameters.AddWithValue(Resources.sj(1641618844), item.EP);
                                command.Parameters.AddWithValue(Resources.sj(1641618838), item.Bereich);
                                command.Parameters.AddWithValue(Resources.sj(1641618821), item.Positionsart);
                                command.Parameters.AddWithValue(Resources.sj(1641618857), item.Datei1Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618911), item.Datei1Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618881), item.Datei2Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618935), item.Datei2Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618713), item.Datei3Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618703), item.Datei3Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641618737), item.Datei4Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618727), item.Datei4Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641617365), item.Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641618761), item.Spannung);
                                command.Parameters.AddWithValue(Resources.sj(1641618809), item.Strom);
                                command.Parameters.AddWithValue(Resources.sj(1641618806), item.Leistung);
                                command.Parameters.AddWithValue(Resources.sj(1641618790), item.FX1);
                                command.Parameters.AddWithValue(Resources.sj(1641620113), item.FX2);
                                command.Parameters.AddWithValue(Resources.sj(1641620108), item.FX3);
                                command.Parameters.AddWithValue(Resources.sj(1641620103), item.FX4);
                                command.Parameters.AddWithValue(Resources.sj(1641620146), item.FX5);
                                command.Parameters.AddWithValue(Resources.sj(1641620141), item.FX6);
                                command.Parameters.AddWithValue(Resources.sj(1641620184), item.FX7);
                                command.Parameters.AddWithValue(Resources.sj(1641620179), item.FX8);
                                command.Parameters.AddWithValue(Resources.sj(1641620174), item.FX9);
                                command.Parameters.AddWithValue(Resources.sj(1641620217), item.FX10);
                                command.Parameters.AddWithValue(Resources.sj(1641620213), item.FX11);
                                command.Parameters.AddWithValue(Resources.sj(1641620193), item.FX12);
                                command.Parameters.AddWithValue(Resources.sj(1641619997), item.FX13);
                                command.Parameters.AddWithValue(Resources.sj(1641619977), item.FX14);
                                command.Parameters.AddWithValue(Resources.sj(1641619973), item.FX15);

                                // Runs once per entry after the same 51 parameters as an article
                                // have been bound.
                                command.ExecuteNonQuery();
                            }
                            #endregion

                            #region Kabel
                            // One row per cable, with 16 bound values. Spannung, Strom, Leistung,
                            // Typ and Funktion reuse the parameter names of the data point and
                            // article sections.
                            foreach (var item in cables) {
                                string sql = Resources.sj(1641619672);
                                sql += Resources.sj(1641619553);

                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.SeitenID);
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.KabelID);
                                command.Parameters.AddWithValue(Resources.sj(1641615957), item.Vorzeichen);
                                command.Parameters.AddWithValue(Resources.sj(1641615943), item.Zähler);
                                command.Parameters.AddWithValue(Resources.sj(1641617365), item.Funktion);
                                command.Parameters.AddWithValue(Resources.sj(1641619761), item.StartPunkt);
                                command.Parameters.AddWithValue(Resources.sj(1641617383), item.Typ);
                                command.Parameters.AddWithValue(Resources.sj(1641619747), item.Querschnitt);
                                command.Parameters.AddWithValue(Resources.sj(1641618761), item.Spannung);
                                command.Parameters.AddWithValue(Resources.sj(1641618809), item.Strom);
                                command.Parameters.AddWithValue(Resources.sj(1641618806), item.Leistung);
                                // Länge has a parameter name of its own that no other section
                                // uses.
                                command.Parameters.AddWithValue(Resources.sj(1641619798), item.Länge);
                                command.Parameters.AddWithValue(Resources.sj(1641617170), item.Bemerkung);
                                command.Parameters.AddWithValue(Resources.sj(1641617155), item.Sonstiges);
                                command.Parameters.AddWithValue(Resources.sj(1641619779), item.Gruppe);
                                // Verbraucher is mapped to the same true/false text pair as the
                                // article flags.
                                command.Parameters.AddWithValue(Resources.sj(1641619825), item.Verbraucher ? Resources.sj(1641618482) : Resources.sj(1641618438));

                                command.ExecuteNonQuery();
                            }
                            #endregion
                            // One row per file entry, with ten bound values. The page id, id and
                            // link come from method calls, not properties, and are evaluated at
                            // the moment the row is written.
                            foreach (var item in files) {
                                string sql = Resources.sj(1641619812);
                                sql += Resources.sj(1641621004);
                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.GetPageId());
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.GetID());
                                command.Parameters.AddWithValue(Resources.sj(1641621380), item.Name);
                                command.Parameters.AddWithValue(Resources.sj(1641618586), item.Beschreibung);
                                command.Parameters.AddWithValue(Resources.sj(1641621424), item.Pfad);
                                command.Parameters.AddWithValue(Resources.sj(1641617365), item.Funktion);
                                // DateiNameErsetzen and DateiNameAnfuegen are each stored as the
                                // shared true/false text pair.
                                command.Parameters.AddWithValue(Resources.sj(1641621420), item.DateiNameErsetzen ? Resources.sj(1641618482) : Resources.sj(1641618438));
                                command.Parameters.AddWithValue(Resources.sj(1641621461), item.DateiNameAnfuegen ? Resources.sj(1641618482) : Resources.sj(1641618438));
                                // IsActive() is read at export time, so the stored flag reflects
                                // the state when the export runs.
                                command.Parameters.AddWithValue(Resources.sj(1641621502), item.IsActive() ? Resources.sj(1641618482) : Resources.sj(1641618438));
                                command.Parameters.AddWithValue(Resources.sj(1641621479), item.GetLink());
                                command.ExecuteNonQuery();
                            }

                            #region Verbindungskabel
                            // One row per connector export, with six bound values. Only
                            // Beschreibung is read as a property; the page id, id, start, end and
                            // kind come from getter methods.
                            foreach (var item in ConnectorExports) {
                                string sql = Resources.sj(1641621271);
                                sql += Resources.sj(1641620633);

                                command.CommandText = sql;
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue(Resources.sj(1641615913), item.GetSeitenID());
                                command.Parameters.AddWithValue(Resources.sj(1641615961), item.GetID());
                                command.Parameters.AddWithValue(Resources.sj(1641620680), item.GetStart());
                                command.Parameters.AddWithValue(Resources.sj(1641620731), item.GetEnde());
                                command.Parameters.AddWithValue(Resources.sj(1641618586), item.Beschreibung);
                                command.Parameters.AddWithValue(Resources.sj(1641620706), item.GetArt());

                                command.ExecuteNonQuery();
                            }
                            #endregion
                            // This is the only point at which the inserted rows become permanent,
                            // and it is reached only if every insert of all seven sections
                            // succeeded.
                            transaction.Commit();
                        }
                    }
                    // This is reached only on success; after an exception, the second Close below
                    // is the one that closes the connection.
                    connection.Close();
                }
                catch (Exception e) {
                    // The stack trace is shown as the message body and the exception message as
                    // the caption; nothing is rethrown.
                    Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // Runs on both paths. After success, the connection is already closed and this
                // call has no effect; after an exception, it closes the connection before the
                // using block disposes it. Any error from Close itself is discarded.
                try { connection.Close(); } catch { }
            }

        }

        /// <summary>
        /// Opens the item editor modally; ShowDialog blocks until it is closed, and its result is
        /// not used.
        /// </summary>
        private void OnOptionsClick(object sender, RoutedEventArgs e) {

            ItemEditorWindow editor = new ItemEditorWindow();
            editor.ShowDialog();
        }


        private void OnBrowseClick(object sender, RoutedEventArgs e) {
            // CloseOpenPage runs before the dialog; OpenProject is reached only after a folder was picked and the
            // project file was found. Cancelling, a missing file or an exception return without
            // calling it.
            CloseOpenPage();
            try {
                // A folder picker that starts in the last project folder from the current context,
                // both as initial and as default directory. It allows one selection and does not
                // add the choice to the recently used list.
                CommonOpenFileDialog dialog = new CommonOpenFileDialog {
                    Title = Resources.sj(1641621507),
                    IsFolderPicker = true,
                    InitialDirectory = ContextHolder.GetCurrent().GetLastProjectFolder(),
                    AddToMostRecentlyUsedList = false,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = ContextHolder.GetCurrent().GetLastProjectFolder(),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };

                // folder stays empty only on the cancel path, which returns before it is read.
                string folder = string.Empty;

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok) {
                    folder = dialog.FileName;
                    // The folder is stored in the session before the project file is checked. If
                    // the file is missing, the session already points at the new folder even
                    // though OpenProject is not called, and a later SaveTree writes to that
                    // folder.
                    AppSession.Instance().SetProjectFolder(dialog.FileName);
                }
                else {
                    return;
                }

                // The project file path is the folder plus a resource suffix, joined by plain
                // concatenation and not by Path.Combine. OpenProject and SaveTree append the same
                // suffix, so all three address the same file.
                if (!File.Exists(folder + Resources.sj(1641657682))) {
                    // The message comes from a resource string and is shown without a caption
                    // before returning.
                    Xceed.Wpf.Toolkit.MessageBox.Show(Resources.sj(1641657669));
                    return;
                }
                OpenProject();
                return;
            }
            catch {

            }
        }

        /// <summary>
        /// Closes the open page before another project folder is chosen: the canvas is emptied and
        /// the page name in SearchText cleared, as the delete and print paths do.
        /// </summary>
        private void CloseOpenPage() {
            Canvas.ResetDiagram();
            SearchText = string.Empty;
        }

        /// <summary>
        /// Opens the project of the folder just stored in the session: its tree is read from the
        /// project file into ItemTree, and its naming rules from the project path, so the pages
        /// loaded next are labelled with them.
        /// </summary>
        private void OpenProject() {
            // The project file holds the tree: one element per node, nested as the tree is.
            ItemTree.Items.Clear();
            // The old roots are cleared first so they do not stay next to the loaded ones. Each
            // top-level element that ProjectFile.Load returns becomes one root node, read from the
            // file in the folder OnBrowseClick just stored.
            foreach (XElement element in ProjectFile.Load(AppSession.Instance().GetProjectFolder() + Resources.sj(1641657682))) {
                ItemTree.Items.Add(ReadTreeItem(element));
            }
            // LoadTree is called only after the whole tree has been added to ItemTree.
            LoadTree();
        }

        /// <summary>
        /// One tree node from its element in the project file, with its children.
        /// </summary>
        private DocumentTreeItem ReadTreeItem(XElement element) {
            // Starts from a default item; properties whose names do not appear among the fields
            // keep their default values.
            DocumentTreeItem item = new DocumentTreeItem();
            foreach (KeyValuePair<string, string> field in ProjectFile.ReadNode(element)) {
                // Each field key is looked up as a public property name, case-sensitively. An
                // unknown key gives null, and the next line then throws, which aborts the whole
                // load; from OnBrowseClick, that exception is swallowed by its catch block.
                PropertyInfo property = typeof(DocumentTreeItem).GetProperty(field.Key);
                // The text is converted to the property's type with that type's TypeConverter,
                // using the invariant culture. A double is read from "1.5" whatever the system
                // locale, while text that does not parse throws.
                property.SetValue(item, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(field.Value), null);
            }
            // Each child element becomes a child node built by this same method, so the tree in
            // memory nests exactly as the elements do in the file.
            foreach (XElement child in element.Elements()) {
                item.Items.Add(ReadTreeItem(child));
            }
            return item;
        }

        /// <summary>
        /// One element of the project file for the node, with its children.
        /// </summary>
        private XElement WriteTreeItem(DocumentTreeItem item) {
            // Maps field name to text; WriteNode turns these pairs into the node's element.
            Dictionary<string, string> values = new Dictionary<string, string>();
            // The node kind is stored under ProjectFile.Art before the fields. A Felder row with
            // that same name would overwrite it.
            values[ProjectFile.Art] = item.FunktionItem;
            // Felder is a two-dimensional array; GetLength(0) is its row count, and column 0 of
            // each row names the property to read. With three rows, the dictionary ends with three
            // field entries plus the Art entry, four in all.
            for (int i = 0; i < ProjectFile.Felder.GetLength(0); i++) {
                object value = item.GetPropertyValue(ProjectFile.Felder[i, 0]);
                // A null property is stored as null, not as an empty string; any other value is
                // stored as its ToString() text.
                values[ProjectFile.Felder[i, 0]] = value == null ? null : value.ToString();
            }
            // The child elements are added after the node's own fields, nested inside it, which is
            // the shape ReadTreeItem walks.
            XElement element = ProjectFile.WriteNode(values);
            foreach (DocumentTreeItem child in item.Items) {
                element.Add(WriteTreeItem(child));
            }
            return element;
        }

        /// <summary>
        /// Writes the whole tree back to the project file of the open project, with the keys OpenProject
        /// reads.
        /// </summary>
        public void SaveTree() {
            try {
                // Every root is converted before anything is written, so an exception during
                // conversion means ProjectFile.Save is never reached.
                List<XElement> nodes = new List<XElement>();
                foreach (DocumentTreeItem item in ItemTree.Items) {
                    nodes.Add(WriteTreeItem(item));
                }
                // The path is the session's current project folder plus the same suffix
                // OnBrowseClick checks for, so the tree is written to the most recently chosen
                // folder.
                ProjectFile.Save(AppSession.Instance().GetProjectFolder() + Resources.sj(1641657682), nodes);
            }
            catch (Exception e) {
                // A failure is shown with its stack trace and message, and SaveTree returns
                // normally, so the caller is not told whether the file was written.
                Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
