/*
 * Stores the window's in-memory lists in a SQLite database file and runs per-key statements
 * against it, each database method with its own connection and transaction. SaveProjectData
 * formats databasePath into a connection string and opens one transaction. It runs one
 * parameterized statement per entry of Functions, products, OptionalProducts and cables2, each
 * bound to ProjectKey. ResetProjectTables runs four statements with the escaped ProjectKey placed
 * into their text, and ResetNamedTables runs the same four for every string in stringListC.
 * ApplyPendingChanges does nothing when ProjectKey is empty; otherwise it calls TakeArticle, the
 * reset and the save in that order, then clears ProjectKey. Every database method shows its own
 * exceptions in a message box instead of throwing, so the steps after a failed one still run.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using MahApps.Metro.Controls;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Runs everything in one transaction over one reused command, looping over the four lists
        /// in a fixed order: Functions, products, OptionalProducts, cables2. Commit comes only
        /// after the last loop. If any statement throws, control jumps to the catch. The
        /// transaction is then disposed without Commit, which rolls back the statements already run
        /// in this call, so a save stores either all four lists or none of them. Empty lists run no
        /// statements for that list but still commit.
        /// </summary>
        public void SaveProjectData()
        {
            // databasePath is inserted into a format string from StringTable. The using disposes
            // the connection on every exit path, including after the catch below.
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
            {
                // Makes System.Data.SQLite parse the connection string with the framework's
                // connection-string rules instead of its own parser, which changes how quoted or
                // escaped characters in databasePath are read.
                sQLiteConnection.ParseViaFramework = true;
                try
                {
                    // An exception from Open, such as an unreadable file at databasePath, goes
                    // straight to the catch, and nothing is written.
                    sQLiteConnection.Open();
                    new Stopwatch();
                    using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
                    {
                        // Without this transaction each statement would commit on its own, and a
                        // failure halfway through would leave some lists stored and others not.
                        using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
                        {
                            // Each DataPoint in Functions becomes one statement execution. The
                            // command text and the whole parameter set are rebuilt for every
                            // entry.
                            foreach (DataPoint item in Functions)
                            {
                                // The statement is joined from two table entries, and the same
                                // text is rebuilt on every pass through the loop.
                                string commandText = StringTable.sj(1641616368);
                                commandText += StringTable.sj(1641615831);
                                // One command object is reused for every row in all four loops,
                                // and its CommandText and parameters are replaced each time. Each
                                // parameter name added below must match a placeholder in this text.
                                sQLiteCommand.CommandText = commandText;
                                // Without Clear, the previous row's parameters would remain in the
                                // collection next to the new ones.
                                sQLiteCommand.Parameters.Clear();
                                // ProjectKey is bound twice, each time under its own table entry.
                                // Both names have to keep matching placeholders in the command
                                // text.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), ProjectKey);
                                // The project value comes from the getProjekt method, not from a
                                // property like the other fields.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617283), item.getProjekt());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617333), item.Art);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617312), item.Kommunikation);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), item.Funktion);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617349), item.FunktionKurz);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617385), item.Signal);
                                // Vorzeichen and Zähler use the same parameter names as in the
                                // cable loop, so one change in StringTable affects both
                                // statements.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615957), item.Vorzeichen);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615943), item.Zähler);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617383), item.Typ);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), item.Bemerkung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), item.Sonstiges);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617204), item.Funktion_Funktionsliste);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617184), item.Zusatzfeld);
                                // From here down to the execute call, 80 parameters are all bound
                                // to string.Empty. Those columns therefore receive empty text
                                // rather than NULL for every DataPoint.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617244), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617227), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617274), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617257), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616536), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616535), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616518), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616565), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616548), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616595), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616579), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616627), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616611), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616403), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616387), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616435), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616419), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616467), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616451), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616499), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616483), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616787), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616771), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616819), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616803), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616851), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616835), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616883), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616867), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616659), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616643), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616691), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616675), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616723), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616707), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616755), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616739), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618067), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618051), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618099), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618083), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618131), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618115), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618163), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618147), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617939), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617923), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617971), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617955), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618003), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617987), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618035), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618019), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618323), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618307), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618355), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618339), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618387), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618371), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618419), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618403), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618195), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618179), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618227), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618211), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618259), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618243), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618291), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618275), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617555), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617539), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617587), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617571), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617619), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617603), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617651), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617635), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617427), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617411), string.Empty);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617459), string.Empty);
                                // One execution per DataPoint. A throw here abandons the remaining
                                // entries and all later loops, and the uncommitted transaction
                                // discards what already ran.
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // Each Article in products gets its own statement. The second part of
                            // the text, table entry 1641619144, is shared with the
                            // OptionalProducts loop, and the two loops bind the same parameter
                            // names.
                            foreach (Article item2 in products)
                            {
                                string commandText2 = StringTable.sj(1641617443);
                                commandText2 += StringTable.sj(1641619144);
                                sQLiteCommand.CommandText = commandText2;
                                sQLiteCommand.Parameters.Clear();
                                // The two ProjectKey bindings repeat those of the first loop, with
                                // the same names.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619266), item2.Produktgruppe);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619319), item2.Bezeichnung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618586), item2.Beschreibung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618574), item2.Menge);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618619), item2.Hersteller);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618605), item2.HerstellerKurz);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618643), item2.Lieferant);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618628), item2.Bestellnummer);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618665), item2.EAN);
                                // This name receives GetDatenblatt() for an Article, while the
                                // OptionalProducts loop binds GetNummer() under the same name.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618660), item2.GetDatenblatt());
                                // The bool Bauseits is stored as one of two table strings, true
                                // taking the first. The same pair is used for Schein and
                                // Verbraucher below, so all three flags are stored in one format.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618454), item2.Bauseits ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618477), item2.LvKurz);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618523), item2.LvLang);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618505), item2.ZF1);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618500), item2.ZF2);
                                // Bemerkung and Sonstiges reuse the parameter names from the
                                // DataPoint loop.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), item2.Bemerkung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), item2.Sonstiges);
                                // Schein goes through the same true/false string pair as Bauseits.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618559), item2.Schein ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618541), item2.Einheit);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618844), item2.EP);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618838), item2.Bereich);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618821), item2.Positionsart);
                                // Each of the four Datei slots binds a value from a method
                                // together with its path property, under names shared with the
                                // OptionalProducts loop.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618857), item2.GetDatei1Funktion());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618911), item2.Datei1Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618881), item2.GetDatei2Funktion());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618935), item2.Datei2Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618713), item2.GetDatei3Funktion());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618703), item2.Datei3Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618737), item2.GetDatei4Funktion());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618727), item2.Datei4Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), item2.Funktion);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), item2.Spannung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), item2.Strom);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), item2.Leistung);
                                // FX1 to FX15 are bound one by one, and the names match the
                                // fifteen in the OptionalProducts loop.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618790), item2.FX1);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620113), item2.FX2);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620108), item2.FX3);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620103), item2.FX4);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620146), item2.FX5);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620141), item2.FX6);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620184), item2.FX7);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620179), item2.FX8);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620174), item2.FX9);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620217), item2.FX10);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620213), item2.FX11);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620193), item2.FX12);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619997), item2.FX13);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619977), item2.FX14);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619973), item2.FX15);
                                // One execution per Article. A throw here skips the remaining
                                // articles and both loops below.
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // Each AdditionalArticle in OptionalProducts is handled like an
                            // Article. The statement's first part differs, the second part is
                            // shared, and every parameter name is the same.
                            foreach (AdditionalArticle item3 in OptionalProducts)
                            {
                                // Only this first table entry separates the OptionalProducts
                                // statement from the products statement.
                                string commandText3 = StringTable.sj(1641620017);
                                commandText3 += StringTable.sj(1641619144);
                                sQLiteCommand.CommandText = commandText3;
                                sQLiteCommand.Parameters.Clear();
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619266), item3.Produktgruppe);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619319), item3.Bezeichnung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618586), item3.Beschreibung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618574), item3.Menge);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618619), item3.Hersteller);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618605), item3.HerstellerKurz);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618643), item3.Lieferant);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618628), item3.Bestellnummer);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618665), item3.EAN);
                                // GetNummer() fills the slot that GetDatenblatt() fills for an
                                // Article.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618660), item3.GetNummer());
                                // Same true/false string pair as for Article.Bauseits.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618454), item3.Bauseits ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618477), item3.LvKurz);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618523), item3.LvLang);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618505), item3.ZF1);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618500), item3.ZF2);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), item3.Bemerkung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), item3.Sonstiges);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618559), item3.Schein ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618541), item3.Einheit);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618844), item3.EP);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618838), item3.Bereich);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618821), item3.Positionsart);
                                // GetDatei1URL to GetDatei4URL stand where the Article loop calls
                                // GetDatei1Funktion to GetDatei4Funktion, under the same parameter
                                // names.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618857), item3.GetDatei1URL());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618911), item3.Datei1Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618881), item3.GetDatei2URL());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618935), item3.Datei2Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618713), item3.GetDatei3URL());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618703), item3.Datei3Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618737), item3.GetDatei4URL());
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618727), item3.Datei4Pfad);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), item3.Funktion);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), item3.Spannung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), item3.Strom);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), item3.Leistung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618790), item3.FX1);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620113), item3.FX2);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620108), item3.FX3);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620103), item3.FX4);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620146), item3.FX5);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620141), item3.FX6);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620184), item3.FX7);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620179), item3.FX8);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620174), item3.FX9);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620217), item3.FX10);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620213), item3.FX11);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620193), item3.FX12);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619997), item3.FX13);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619977), item3.FX14);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619973), item3.FX15);
                                // One execution per AdditionalArticle.
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // Each Cable in cables2 gets its own statement from two further table
                            // entries.
                            foreach (Cable item4 in cables2)
                            {
                                string commandText4 = StringTable.sj(1641619672);
                                commandText4 += StringTable.sj(1641619553);
                                sQLiteCommand.CommandText = commandText4;
                                sQLiteCommand.Parameters.Clear();
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), ProjectKey);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), ProjectKey);
                                // Vorzeichen and Zähler share their names with the DataPoint loop;
                                // Spannung, Strom and Leistung share theirs with both article
                                // loops.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615957), item4.Vorzeichen);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615943), item4.Zähler);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), item4.Funktion);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619761), item4.StartPunkt);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617383), item4.Typ);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619747), item4.Querschnitt);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), item4.Spannung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), item4.Strom);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), item4.Leistung);
                                // Länge has a name of its own, used only in this loop.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619798), item4.Länge);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), item4.Bemerkung);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), item4.Sonstiges);
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619779), item4.Gruppe);
                                // Verbraucher is mapped through the same true/false string pair as
                                // the article flags.
                                sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619825), item4.Verbraucher ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // Reached only when all four loops finished without a throw.
                            sQLiteTransaction.Commit();
                        }
                    }
                    // Closes on success. The separate Close further down runs on both paths.
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // The stack trace is the message text and the exception message is the
                    // caption. Nothing is rethrown, so the caller cannot tell a failed save from a
                    // successful one.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    // Runs after success and after a caught failure alike. Any exception from this
                    // Close is ignored, and the using then disposes the connection.
                    sQLiteConnection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs four statements for the current ProjectKey in one transaction, each built as a
        /// table prefix, then the escaped key, then a shared suffix table entry. Uses the same four
        /// prefixes as ResetNamedTables, so both methods act on the same four statement forms, one
        /// for a single key and one for a list. Exceptions are shown and not rethrown. If one
        /// statement throws, the transaction is disposed without Commit and the statements before
        /// it are rolled back too.
        /// </summary>
        public void ResetProjectTables()
        {
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
            {
                sQLiteConnection.ParseViaFramework = true;
                try
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
                    {
                        using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
                        {
                            // The key is spliced into the text, not bound as a parameter, so
                            // EscapeSqlLiteral doubles its single quotes first.
                            string key = EscapeSqlLiteral(ProjectKey);
                            // Each of the four statements ends with the same suffix 1641620514, so
                            // changing that entry changes all four.
                            sQLiteCommand.CommandText = StringTable.sj(1641620572) + key + StringTable.sj(1641620514);
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = StringTable.sj(1641620588) + key + StringTable.sj(1641620514);
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = StringTable.sj(1641620921) + key + StringTable.sj(1641620514);
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = StringTable.sj(1641620940) + key + StringTable.sj(1641620514);
                            sQLiteCommand.ExecuteNonQuery();
                            // Commits the four statements together. A throw in any of them skips
                            // this line.
                            sQLiteTransaction.Commit();
                        }
                    }
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // Same reporting as in SaveProjectData: stack trace as text, message as
                    // caption, no rethrow.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    // Runs on both paths, and a failing Close is ignored.
                    sQLiteConnection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs the same four statements as ResetProjectTables for every string in stringListC,
        /// inside a single transaction. One failing statement rolls back the work for all strings,
        /// not only for the one that failed. An empty list runs nothing and commits an empty
        /// transaction.
        /// </summary>
        public void ResetNamedTables()
        {
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
            {
                sQLiteConnection.ParseViaFramework = true;
                try
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
                    {
                        using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
                        {
                            // Duplicate strings in stringListC run the four statements again for
                            // the same key.
                            foreach (string item in stringListC)
                            {
                                // A null entry escapes to null, and string concatenation treats
                                // null as empty, so the four statements then run with nothing
                                // between prefix and suffix.
                                string key = EscapeSqlLiteral(item);
                                sQLiteCommand.CommandText = StringTable.sj(1641620572) + key + StringTable.sj(1641620514);
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = StringTable.sj(1641620588) + key + StringTable.sj(1641620514);
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = StringTable.sj(1641620921) + key + StringTable.sj(1641620514);
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = StringTable.sj(1641620940) + key + StringTable.sj(1641620514);
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // One commit covers the statements for every string in the list.
                            sQLiteTransaction.Commit();
                        }
                    }
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // Exceptions are shown, not rethrown, as in the other two database methods.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    sQLiteConnection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Doubles each single quote, the escape for a quote inside a single-quoted SQL literal.
        /// For example, it's becomes it''s and a'' becomes a''''. Null returns null, and a string
        /// without quotes is returned with the same characters. Other characters, such as
        /// backslashes, are left unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Stores the edits of the opened item: its stored rows are replaced by the four lists
        /// loaded for ProjectKey. The key is then released, so lists loaded later for the whole
        /// catalogue are never written under it. Without an opened item nothing happens.
        /// </summary>
        public void ApplyPendingChanges()
        {
            // Only the exact empty string stops here. A null ProjectKey fails this comparison and
            // goes on to TakeArticle, the reset and the save.
            if (ProjectKey == string.Empty)
            {
                return;
            }
            // The article form goes into the opened article before the lists are written.
            TakeArticle();
            // Reset and save each use their own connection and transaction. A failure in one is
            // only shown in a message box and does not undo or stop the other, so the save still
            // runs after a failed reset.
            ResetProjectTables();
            SaveProjectData();
            // ProjectKey is cleared even when the reset or the save failed, because both handle
            // their own exceptions. A later call with no new key therefore returns at the check
            // above.
            ProjectKey = string.Empty;
        }

        /// <summary>
        /// Takes the values of the opened item into the database before another item is loaded.
        /// </summary>
        public void GetItemWerte()
        {
            // Same single call as SyncProducts, so both entry points share the empty-key check and
            // the TakeArticle, reset and save order.
            ApplyPendingChanges();
        }

        /// <summary>
        /// Stores the opened item before LoadProducts clears the lists, so its edits reach the
        /// rebuilt tree.
        /// </summary>
        public void SyncProducts()
        {
            // Runs the same path as GetItemWerte. With no opened item, ProjectKey is empty and
            // this returns without touching the database.
            ApplyPendingChanges();
        }
    }
}
