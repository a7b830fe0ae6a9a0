/*
 * Moves rows of four SQLite tables, Betriebsmittel, Kabel, Datenpunkt and Artikel, between
 * database files and lists of the matching ExcelExport_ objects. Every public method opens its own
 * connection from the path it is given, runs its statements inside one transaction, then closes
 * and disposes the connection. No state is shared between calls, so they can come in any order.
 * Load methods read a fixed column list by ordinal into new objects, Clear methods delete every
 * row of one table, and the SaveArtikel overloads append one INSERT per list item. Failures are
 * shown in a message box instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data.SQLite;
using DiagramDesigner.Klassen;

/// <summary>
/// Holds no fields: all data travels through method arguments and return values, and the database
/// path is passed anew to each call. The Artikel methods exist twice, once plain and once with the
/// Details suffix, with the same SQL and mapping. A change to the Artikel columns therefore has to
/// be made in both sets.
/// </summary>
public sealed class ExcelExportStore
{

    /// <summary>
    /// Nothing to set up, because each method creates and releases its own SQLiteConnection.
    /// </summary>
    public ExcelExportStore() 
    {
    }

    /// <summary>
    /// Reads every row of the Betriebsmittel table at Pfad and returns one
    /// ExcelExport_Betriebsmittel per row, in the order SQLite yields them, since the query has no
    /// ORDER BY. On any failure the error is shown and the rows read up to that point are returned,
    /// which may be none. The caller therefore cannot tell an empty table from a failed read by the
    /// result alone.
    /// </summary>
    public List<ExcelExport_Betriebsmittel> LoadBetriebsmittel(string Pfad)
    {
        // Pfad is placed directly after Data Source=, and Version=3 selects the SQLite 3 file
        // format. Every method builds this same string, so each call works on whatever file the
        // caller names at that moment.
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        // The connection is only constructed here; opening it inside the try below lets an
        // unreadable path end in the message box instead of escaping to the caller.
        // ParseViaFramework makes System.Data.SQLite parse this connection string with the
        // framework's connection string parser.
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        // Created before the try so that the return at the end always has a list to hand back,
        // never null, even if Open or the query throws.
        List<ExcelExport_Betriebsmittel> BetriebsmittelLöschEintrag = new List<ExcelExport_Betriebsmittel>();
        try
        {
            // If no file exists at Pfad, SQLite creates an empty database here. A wrong path then
            // shows up at the SELECT as a missing-table error rather than at Open.
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // A transaction around a plain read keeps the table consistent while the reader
                // walks it. It is disposed in the finally below rather than by using, so it is
                // released on every path out of the inner try.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // The column order here defines the ordinals used in the loop: SeitenId is 0
                    // and BMLAnlagenbeschreibung is 9. Adding, removing or reordering a column
                    // means shifting every GetString index after it.
                    myCMD.CommandText = @"SELECT SeitenId, BMId, BMVorzeichen, BMZähler, BMFunktionstext, BMGraviertext, BMMontageort, BMTechnischeAngabe, BMLAnlage, BMLAnlagenbeschreibung FROM Betriebsmittel";

                    // Each Read advances one row and the loop ends when Read returns false, so an
                    // empty table yields an empty list without error.
                    SQLiteDataReader reader = myCMD.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each value is read with GetString, so every selected column must hold
                        // text; a NULL makes GetString throw and ends the whole load in the catch
                        // below with only the earlier rows kept. Anlage, AnlageBeschreibung and
                        // Gewerk are not columns of this table, so each object starts with them as
                        // empty strings.
                        BetriebsmittelLöschEintrag.Add(new ExcelExport_Betriebsmittel() {SeitenID = reader.GetString(0), BetriebsmittelID = reader.GetString(1), Vorzeichen = reader.GetString(2), Zähler = reader.GetString(3),
                            Funktionstext = reader.GetString(4), Graviertext = reader.GetString(5), Montageort = reader.GetString(6), TechnischeAngabe = reader.GetString(7),
                            L_Anlage = reader.GetString(8), L_Anlagenbeschreibung = reader.GetString(9),
                            Anlage = string.Empty, AnlageBeschreibung = string.Empty, Gewerk = string.Empty});
                    }
                    // Closed before Commit so that no statement is still running on the connection
                    // when the transaction ends.
                    reader.Close();
                    // The read changed nothing, so the commit only ends the transaction; after it
                    // the finally's Dispose has nothing left to roll back.
                    transaction.Commit();
                }
                finally
                {
                    // Disposing a transaction that was never committed rolls it back, which here
                    // only comes into play if the read threw before Commit.
                    if (transaction != null) transaction.Dispose();
                }
            }
            // Closes on the success path. The second Close after the catch repeats it with no
            // effect on a closed connection, and it also covers the path where an exception
            // skipped this line.
            myCon.Close();
        }
        catch (Exception e)
        {
            // Shows the stack trace as the message text and the exception message as the caption,
            // using the Xceed WPF toolkit's MessageBox. The exception is not rethrown, so
            // execution continues with the cleanup below and the method still returns normally.
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        // Wrapped in its own try with an empty catch so that nothing thrown by Close can stop
        // Dispose from running next.
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        // Releases the connection's resources; the object is not touched again after this.
        myCon.Dispose();

        // Holds every row read before any failure, in reader order.
        return BetriebsmittelLöschEintrag;

    }

    /// <summary>
    /// Deletes all rows of the Betriebsmittel table at Pfad and leaves the table itself in place.
    /// The Betriebsmittel SaveArtikel overload only appends, so calling this first is how to
    /// replace the stored Betriebsmittel with a new list. Errors are shown and not rethrown, as in
    /// LoadBetriebsmittel.
    /// </summary>
    public void ClearBetriebsmittel(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Here the transaction sits in a using block, so an exception from ExecuteNonQuery
                // disposes it uncommitted and the delete is rolled back, leaving the table as it
                // was.
                using (SQLiteTransaction transaction = myCon.BeginTransaction())
                {
                    // There is no WHERE clause: every row of every page is removed, not only those
                    // of one SeitenId.
                    myCMD.CommandText = @"DELETE FROM Betriebsmittel";

                    // Deleting from an already empty table succeeds and is not treated as an
                    // error.
                    myCMD.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            // As in the Load methods, the failure is only displayed; callers get no signal that
            // the table was not cleared.
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// Appends each item of Betriebsmittel as a new row of the Betriebsmittel table at Pfad, in
    /// list order and within a single transaction. Either all rows are written or, if any insert
    /// fails, the uncommitted transaction is rolled back and none are. The four SaveArtikel
    /// overloads share one name, and the compiler picks this one from the static element type of
    /// the list passed in.
    /// </summary>
    public void SaveArtikel(string Pfad, List<ExcelExport_Betriebsmittel> Betriebsmittel)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // One transaction covers the whole list, so SQLite writes everything at the Commit
                // instead of once per row. A failure partway through leaves the table untouched.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    string Content;
                    // An empty list runs no INSERT and commits an empty transaction, leaving the
                    // table unchanged. A null list throws at the foreach and ends in the catch.
                    foreach (var Item in Betriebsmittel)
                    {
                        #region Speichern in die Datenbank
                        // The statement text is identical for every item; rebuilding it on each
                        // pass costs only string work, and the parameters below carry the per-item
                        // values.
                        Content = "INSERT INTO Betriebsmittel (";
                        //Spalten
                        Content += "SeitenId";
                        Content += ", BMId";
                        Content += ", BMVorzeichen";
                        Content += ", BMZähler";
                        Content += ", BMFunktionstext";
                        Content += ", BMGraviertext";
                        Content += ", BMMontageort";
                        Content += ", BMTechnischeAngabe";
                        Content += ", BMLAnlage";
                        Content += ", BMLAnlagenbeschreibung";
                        // The column list and the VALUES list must keep the same order and count,
                        // because SQLite pairs them by position: the third column, BMVorzeichen,
                        // takes the third placeholder, @BMVorzeichen.
                        Content += ") VALUES (";
                        //Werte
                        Content += "@SeitenId";
                        Content += ", @BMId";
                        Content += ", @BMVorzeichen";
                        Content += ", @BMZähler";
                        Content += ", @BMFunktionstext";
                        Content += ", @BMGraviertext";
                        Content += ", @BMMontageort";
                        Content += ", @BMTechnischeAngabe";
                        Content += ", @BMLAnlage";
                        Content += ", @BMLAnlagenbeschreibung";
                        Content += ")";

                        myCMD.CommandText = Content;

                        // The same command object is reused for every item, so the previous item's
                        // parameters are removed first. Without this, AddWithValue would add a
                        // second parameter of the same name on each pass.
                        myCMD.Parameters.Clear();
                        // Parameter names must match the @ placeholders above exactly. Values are
                        // bound as parameters and not spliced into the SQL text, so quotes or
                        // semicolons in the fields are stored literally. L_Anlage and
                        // L_Anlagenbeschreibung go to BMLAnlage and BMLAnlagenbeschreibung, while
                        // Anlage, AnlageBeschreibung and Gewerk are not written at all.
                        myCMD.Parameters.AddWithValue("@SeitenId", Item.SeitenID);
                        myCMD.Parameters.AddWithValue("@BMId", Item.BetriebsmittelID);
                        myCMD.Parameters.AddWithValue("@BMVorzeichen", Item.Vorzeichen);
                        myCMD.Parameters.AddWithValue("@BMZähler", Item.Zähler);
                        myCMD.Parameters.AddWithValue("@BMFunktionstext", Item.Funktionstext);
                        myCMD.Parameters.AddWithValue("@BMGraviertext", Item.Graviertext);
                        myCMD.Parameters.AddWithValue("@BMMontageort", Item.Montageort);
                        myCMD.Parameters.AddWithValue("@BMTechnischeAngabe", Item.TechnischeAngabe);
                        myCMD.Parameters.AddWithValue("@BMLAnlage", Item.L_Anlage);
                        myCMD.Parameters.AddWithValue("@BMLAnlagenbeschreibung", Item.L_Anlagenbeschreibung);
                        // Each call inserts one row. This method does no duplicate check, so
                        // saving the same list twice without ClearBetriebsmittel stores every item
                        // twice.
                        myCMD.ExecuteNonQuery();
                        #endregion
                    }
                    // Reached only if every insert succeeded; an exception jumps past it to the
                    // finally, where Dispose rolls back all rows of this call.
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            // A failed save is reported here. The list passed in is only read by this method and
            // is left as it was either way.
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// Reads all rows of the Kabel table at Pfad into ExcelExport_Kabel objects. It follows the
    /// same open, transaction, read and close sequence as LoadBetriebsmittel and returns the rows
    /// gathered before any error.
    /// </summary>
    public List<ExcelExport_Kabel> LoadKabel(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        // Created outside the try, so the return below always has a non-null list.
        List<ExcelExport_Kabel> KabelLöschEintrag = new List<ExcelExport_Kabel>();
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // As in LoadBetriebsmittel, the read runs in a transaction that the finally
                // disposes on every path, committed or not.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // Sixteen columns, ordinals 0 to 15: KabelLänge is ordinal 11 and
                    // KabelVerbraucher is ordinal 15. The reader loop below depends on this exact
                    // order.
                    myCMD.CommandText = @"SELECT SeitenId, KabelId, KabelVorzeichen, KabelZähler, KabelFunktion, KabelStartpunkt, KabelTyp, KabelQuerschnitt, KabelSpannung, KabelStrom, KabelLeistung, 
                                        KabelLänge, KabelBemerkung, KabelSonstiges, KabelGruppe, KabelVerbraucher FROM Kabel";

                    // An empty Kabel table skips the loop and returns an empty list.
                    SQLiteDataReader reader = myCMD.ExecuteReader();
                    while (reader.Read())
                    {
                        // KabelVerbraucher is stored as text and becomes true only for the exact,
                        // case-sensitive string "true"; "True", "1" or an empty string all give
                        // false. The Betriebsmittel_ and Anlage fields are not in this table and
                        // start as empty strings.
                        KabelLöschEintrag.Add(new ExcelExport_Kabel() {SeitenID = reader.GetString(0), KabelID = reader.GetString(1), Vorzeichen = reader.GetString(2), Zähler = reader.GetString(3),
                            Funktion = reader.GetString(4), StartPunkt = reader.GetString(5), Typ = reader.GetString(6), Querschnitt = reader.GetString(7),
                            Spannung = reader.GetString(8), Strom = reader.GetString(9), Leistung = reader.GetString(10), Länge = reader.GetString(11),
                            Bemerkung = reader.GetString(12), Sonstiges = reader.GetString(13), Gruppe = reader.GetString(14), Verbraucher = reader.GetString(15) == "true" ? true : false,
                            Anlage = string.Empty, AnlageBeschreibung = string.Empty, Gewerk = string.Empty, Betriebsmittel_Vorzeichen = string.Empty,
                            Betriebsmittel_Zähler = string.Empty, Betriebsmittel_Funktionstext = string.Empty, Betriebsmittel_Graviertext = string.Empty,
                            Betriebsmittel_Montageort = string.Empty, Betriebsmittel_TechnischeAngabe = string.Empty
                        });
                    }
                    reader.Close();
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

        return KabelLöschEintrag;

    }

    /// <summary>
    /// Removes every row of the Kabel table at Pfad in one transaction; if the DELETE fails, the
    /// using block disposes the uncommitted transaction and the rows remain.
    /// </summary>
    public void ClearKabel(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Scoped with using, so the transaction is disposed even if ExecuteNonQuery
                // throws, which undoes the partial delete.
                using (SQLiteTransaction transaction = myCon.BeginTransaction())
                {
                    // Deletes across all pages. Call this before the Kabel SaveArtikel overload
                    // when the table should hold exactly the new list.
                    myCMD.CommandText = @"DELETE FROM Kabel";

                    myCMD.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// The Kabel overload of SaveArtikel appends each ExcelExport_Kabel as a new Kabel row. All
    /// inserts run inside one transaction that commits only if every one of them succeeds.
    /// </summary>
    public void SaveArtikel(string Pfad, List<ExcelExport_Kabel> Kabel)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Begun before the loop so that every cable insert belongs to it; the finally
                // below ensures Dispose runs whether or not Commit was reached.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    string Content;
                    // Rows are inserted in list order, and an empty list commits nothing.
                    foreach (var Item in Kabel)
                    {
                        #region Speichern in die Datenbank
                        // Sixteen columns and sixteen placeholders, matched by position. They are
                        // the same set that LoadKabel selects, so a saved row reads back field for
                        // field.
                        Content = "INSERT INTO Kabel (";
                        //Spalten
                        Content += "SeitenId";
                        Content += ", KabelId";
                        Content += ", KabelVorzeichen";
                        Content += ", KabelZähler";
                        Content += ", KabelFunktion";
                        Content += ", KabelStartpunkt";
                        Content += ", KabelTyp";
                        Content += ", KabelQuerschnitt";
                        Content += ", KabelSpannung";
                        Content += ", KabelStrom";
                        Content += ", KabelLeistung";
                        Content += ", KabelLänge";
                        Content += ", KabelBemerkung";
                        Content += ", KabelSonstiges";
                        Content += ", KabelGruppe";
                        Content += ", KabelVerbraucher";
                        Content += ") VALUES (";
                        //Werte
                        Content += "@SeitenId";
                        Content += ", @KabelId";
                        Content += ", @KabelVorzeichen";
                        Content += ", @KabelZähler";
                        Content += ", @KabelFunktion";
                        Content += ", @KabelStartpunkt";
                        Content += ", @KabelTyp";
                        Content += ", @KabelQuerschnitt";
                        Content += ", @KabelSpannung";
                        Content += ", @KabelStrom";
                        Content += ", @KabelLeistung";
                        Content += ", @KabelLänge";
                        Content += ", @KabelBemerkung";
                        Content += ", @KabelSonstiges";
                        Content += ", @KabelGruppe";
                        Content += ", @KabelVerbraucher";
                        Content += ")";

                        // The same command text is assigned on every pass; only the parameter
                        // values change between cables.
                        myCMD.CommandText = Content;

                        // Cleared on every pass so that exactly the sixteen parameters of the
                        // current cable are bound.
                        myCMD.Parameters.Clear();
                        myCMD.Parameters.AddWithValue("@SeitenId", Item.SeitenID);
                        myCMD.Parameters.AddWithValue("@KabelId", Item.KabelID);
                        myCMD.Parameters.AddWithValue("@KabelVorzeichen", Item.Vorzeichen);
                        myCMD.Parameters.AddWithValue("@KabelZähler", Item.Zähler);
                        myCMD.Parameters.AddWithValue("@KabelFunktion", Item.Funktion);
                        myCMD.Parameters.AddWithValue("@KabelStartpunkt", Item.StartPunkt);
                        myCMD.Parameters.AddWithValue("@KabelTyp", Item.Typ);
                        myCMD.Parameters.AddWithValue("@KabelQuerschnitt", Item.Querschnitt);
                        myCMD.Parameters.AddWithValue("@KabelSpannung", Item.Spannung);
                        myCMD.Parameters.AddWithValue("@KabelStrom", Item.Strom);
                        myCMD.Parameters.AddWithValue("@KabelLeistung", Item.Leistung);
                        myCMD.Parameters.AddWithValue("@KabelLänge", Item.Länge);
                        myCMD.Parameters.AddWithValue("@KabelBemerkung", Item.Bemerkung);
                        myCMD.Parameters.AddWithValue("@KabelSonstiges", Item.Sonstiges);
                        myCMD.Parameters.AddWithValue("@KabelGruppe", Item.Gruppe);
                        myCMD.Parameters.AddWithValue("@KabelVerbraucher", Item.Verbraucher == true ? "true" : "false"); //weil der Stringparser dann bei den laden "true" erkennt und verarbeitet

                        // Adds one row per cable. Rows already in the table are kept, so
                        // duplicates build up unless ClearKabel runs first.
                        myCMD.ExecuteNonQuery();
                        #endregion
                    }
                    // Commits the whole list at once; after an earlier exception the finally's
                    // Dispose rolls back every cable inserted in this call.
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

    }

    /// <summary>
    /// Reads every Datenpunkt row at Pfad into ExcelExport_Datenpunkt objects. Only the fifteen
    /// Datenpunkt and relation columns are selected; the List columns that the Datenpunkt
    /// SaveArtikel overload also writes are not read back.
    /// </summary>
    public List<ExcelExport_Datenpunkt> LoadDatenpunkt(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        // Returned even after an error, so callers always receive a non-null list.
        List<ExcelExport_Datenpunkt> DatenpunktLöschEintrag = new List<ExcelExport_Datenpunkt>();
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // Fifteen columns, ordinals 0 to 14: RelationId is 2, DatenpunktCom is 4 and
                    // DatenpunktZusatzfeld is 14. The mapping below must move with any change to
                    // this list.
                    myCMD.CommandText = @"SELECT SeitenId, DatenpunktId, RelationId, DatenpunktArt, DatenpunktCom, DatenpunktFunktion, DatenpunktFunktion_Kurz, DatenpunktSignal, 
                                            DatenpunktVorzeichen, DatenpunktZähler, DatenpunktTyp, DatenpunktSonstiges, DatenpunktBemerkung, DatenpunktFunktion_Funktionsliste, DatenpunktZusatzfeld FROM Datenpunkt";

                    // Rows arrive in whatever order SQLite yields them, since there is no ORDER
                    // BY; callers that need an order must sort the returned list.
                    SQLiteDataReader reader = myCMD.ExecuteReader();
                    while (reader.Read())
                    {
                        // DatenpunktCom is mapped to the Kommunikation property and
                        // DatenpunktFunktion_Kurz to FunktionKurz. Every column is read as text,
                        // so a NULL in any of them ends the load in the catch. Fields with no
                        // column here start as empty strings.
                        DatenpunktLöschEintrag.Add(new ExcelExport_Datenpunkt() {SeitenID = reader.GetString(0), DatenpunktID = reader.GetString(1),
                            RelationID = reader.GetString(2), Art = reader.GetString(3), Kommunikation = reader.GetString(4), Funktion = reader.GetString(5),
                            FunktionKurz = reader.GetString(6), Signal = reader.GetString(7), Vorzeichen = reader.GetString(8), Zähler = reader.GetString(9),
                            Typ = reader.GetString(10), Sonstiges = reader.GetString(11), Bemerkung = reader.GetString(12), Funktion_Funktionsliste = reader.GetString(13),
                            Zusatzfeld = reader.GetString(14),
                            Anlage = string.Empty, AnlageBeschreibung = string.Empty, Gewerk = string.Empty, Betriebsmittel_Vorzeichen = string.Empty,
                            Betriebsmittel_Zähler = string.Empty, Betriebsmittel_Funktionstext = string.Empty, Betriebsmittel_Graviertext = string.Empty,
                            Betriebsmittel_Montageort = string.Empty, Betriebsmittel_TechnischeAngabe = string.Empty,                             
                        });
                    }
                    reader.Close();
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

        // Rows read before any error, possibly none.
        return DatenpunktLöschEintrag;

    }

    /// <summary>
    /// Clears the whole Datenpunkt table at Pfad, List columns included, since entire rows are
    /// deleted. The using block rolls the delete back if it fails.
    /// </summary>
    public void ClearDatenpunkt(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Disposed by using, so a failing DELETE is rolled back and no rows are lost.
                using (SQLiteTransaction transaction = myCon.BeginTransaction())
                {
                    myCMD.CommandText = @"DELETE FROM Datenpunkt";

                    myCMD.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// The Datenpunkt overload of SaveArtikel appends each item as a Datenpunkt row inside one
    /// transaction. Besides the fifteen fields that LoadDatenpunkt reads, every row also gets the
    /// List columns, filled with empty strings rather than values from the item.
    /// </summary>
    public void SaveArtikel(string Pfad, List<ExcelExport_Datenpunkt> Datenpunkte)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Begun before the loop; all Datenpunkt inserts of this call share it and become
                // visible together at the Commit.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    string Content;
                    // Items are inserted in list order. The loop body only reads their properties,
                    // so the list and its objects are left unchanged.
                    foreach (var Item in Datenpunkte)
                    {
                        #region Speichern in die Datenbank
                        // The INSERT names 48 columns, and the placeholders below repeat them in
                        // the same order, because SQLite pairs column and value by position.
                        Content = "INSERT INTO Datenpunkt (";
                        //Spalten
                        Content += "SeitenId";
                        Content += ", DatenpunktId";
                        Content += ", RelationId";
                        Content += ", DatenpunktArt";
                        Content += ", DatenpunktCom";
                        Content += ", DatenpunktFunktion";
                        Content += ", DatenpunktFunktion_Kurz";
                        Content += ", DatenpunktSignal";
                        Content += ", DatenpunktVorzeichen";
                        Content += ", DatenpunktZähler";
                        Content += ", DatenpunktTyp";
                        Content += ", DatenpunktSonstiges";
                        Content += ", DatenpunktBemerkung";
                        Content += ", DatenpunktFunktion_Funktionsliste";
                        Content += ", DatenpunktZusatzfeld";
                        // The List columns that follow receive empty strings below, so each new
                        // row stores text in them rather than leaving them out of the INSERT.
                        Content += ", ListBETF";
                        Content += ", ListBETA";
                        Content += ", ListBETGV";
                        Content += ", ListBETMO";
                        Content += ", ListANLNR";
                        Content += ", ListARTNR";
                        Content += ", ListMENGE";
                        Content += ", ListHERST";
                        Content += ", ListHERSTK";
                        Content += ", ListBESTNR";
                        Content += ", ListLIEF";
                        Content += ", ListEAN";
                        Content += ", ListDATEN";
                        Content += ", ListBAUEIT";
                        Content += ", ListFASST";
                        Content += ", ListFASL";
                        Content += ", ListZF1";
                        Content += ", ListZF2";
                        Content += ", ListBEMA";
                        Content += ", ListSONSTA";
                        Content += ", ListSCHEIN";
                        Content += ", ListEINH";
                        Content += ", ListLAGE";
                        Content += ", ListLAGET";
                        Content += ", ListBESTPOS";
                        Content += ", ListDVO1";
                        Content += ", ListDVO1P";
                        Content += ", ListDVO2";
                        Content += ", ListDVO2P";
                        Content += ", ListDVO3";
                        Content += ", ListDVO3P";
                        Content += ", ListDVO4";
                        Content += ", ListDVO4P";
                        Content += ") VALUES (";
                        //Werte
                        Content += "@SeitenId";
                        Content += ", @DatenpunktId";
                        Content += ", @RelationId";
                        Content += ", @DatenpunktArt";
                        Content += ", @DatenpunktCom";
                        Content += ", @DatenpunktFunktion";
                        Content += ", @DatenpunktFunktion_Kurz";
                        Content += ", @DatenpunktSignal";
                        Content += ", @DatenpunktVorzeichen";
                        Content += ", @DatenpunktZähler";
                        Content += ", @DatenpunktTyp";
                        Content += ", @DatenpunktSonstiges";
                        Content += ", @DatenpunktBemerkung";
                        Content += ", @DatenpunktFunktion_Funktionsliste";
                        Content += ", @DatenpunktZusatzfeld";
                        Content += ", @ListBETF";
                        Content += ", @ListBETA";
                        Content += ", @ListBETGV";
                        Content += ", @ListBETMO";
                        Content += ", @ListANLNR";
                        Content += ", @ListARTNR";
                        Content += ", @ListMENGE";
                        Content += ", @ListHERST";
                        Content += ", @ListHERSTK";
                        Content += ", @ListBESTNR";
                        Content += ", @ListLIEF";
                        Content += ", @ListEAN";
                        Content += ", @ListDATEN";
                        Content += ", @ListBAUEIT";
                        Content += ", @ListFASST";
                        Content += ", @ListFASL";
                        Content += ", @ListZF1";
                        Content += ", @ListZF2";
                        Content += ", @ListBEMA";
                        Content += ", @ListSONSTA";
                        Content += ", @ListSCHEIN";
                        Content += ", @ListEINH";
                        Content += ", @ListLAGE";
                        Content += ", @ListLAGET";
                        Content += ", @ListBESTPOS";
                        Content += ", @ListDVO1";
                        Content += ", @ListDVO1P";
                        Content += ", @ListDVO2";
                        Content += ", @ListDVO2P";
                        Content += ", @ListDVO3";
                        Content += ", @ListDVO3P";
                        Content += ", @ListDVO4";
                        Content += ", @ListDVO4P";
                        Content += ")";

                        myCMD.CommandText = Content;

                        // Starts each item with no parameters, so the bindings of the previous
                        // Datenpunkt cannot carry over.
                        myCMD.Parameters.Clear();
                        // The first fifteen parameters come from the item through the same
                        // properties that LoadDatenpunkt fills; for example, Kommunikation goes to
                        // @DatenpunktCom.
                        myCMD.Parameters.AddWithValue("@SeitenId", Item.SeitenID);
                        myCMD.Parameters.AddWithValue("@DatenpunktId", Item.DatenpunktID);
                        myCMD.Parameters.AddWithValue("@RelationId", Item.RelationID);
                        myCMD.Parameters.AddWithValue("@DatenpunktArt", Item.Art);
                        myCMD.Parameters.AddWithValue("@DatenpunktCom", Item.Kommunikation);
                        myCMD.Parameters.AddWithValue("@DatenpunktFunktion", Item.Funktion);
                        myCMD.Parameters.AddWithValue("@DatenpunktFunktion_Kurz", Item.FunktionKurz);
                        myCMD.Parameters.AddWithValue("@DatenpunktSignal", Item.Signal);
                        myCMD.Parameters.AddWithValue("@DatenpunktVorzeichen", Item.Vorzeichen);
                        myCMD.Parameters.AddWithValue("@DatenpunktZähler", Item.Zähler);
                        myCMD.Parameters.AddWithValue("@DatenpunktTyp", Item.Typ);
                        myCMD.Parameters.AddWithValue("@DatenpunktSonstiges", Item.Sonstiges);
                        myCMD.Parameters.AddWithValue("@DatenpunktBemerkung", Item.Bemerkung);
                        myCMD.Parameters.AddWithValue("@DatenpunktFunktion_Funktionsliste", Item.Funktion_Funktionsliste);
                        myCMD.Parameters.AddWithValue("@DatenpunktZusatzfeld", Item.Zusatzfeld);
                        // Every List placeholder is bound to string.Empty, whatever the item
                        // holds.
                        myCMD.Parameters.AddWithValue("@ListBETF", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETGV", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETMO", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListANLNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListARTNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListMENGE", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListHERST", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListHERSTK", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBESTNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListLIEF", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListEAN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDATEN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBAUEIT", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListFASST", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListFASL", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListZF1", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListZF2", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBEMA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListSONSTA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListSCHEIN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListEINH", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO1", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO1P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO2", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO2P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO3", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO3P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO4", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO4P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETF", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETGV", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBETMO", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListANLNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListARTNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListMENGE", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListHERST", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListHERSTK", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBESTNR", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListLIEF", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListEAN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDATEN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBAUEIT", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListFASST", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListFASL", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListZF1", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListZF2", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBEMA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListSONSTA", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListSCHEIN", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListEINH", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListLAGE", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListLAGET", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListBESTPOS", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO1", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO1P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO2", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO2P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO3", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO3P", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO4", string.Empty);
                        myCMD.Parameters.AddWithValue("@ListDVO4P", string.Empty);

                        // Inserts one Datenpunkt row. Existing rows stay, so ClearDatenpunkt is
                        // needed first when the table should match the list exactly.
                        myCMD.ExecuteNonQuery();
                        #endregion
                    }
                    // Commits all rows of this call together; if any insert threw, this line is
                    // skipped and the finally rolls them all back.
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

    }

    /// <summary>
    /// Reads every Artikel row at Pfad into ExcelExport_Artikel objects, using the same steps as
    /// the other Load methods. LoadArtikelDetails runs the identical query and mapping.
    /// </summary>
    public List<ExcelExport_Artikel> LoadArtikel(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        // Collects the articles and is the return value whether or not the read succeeded.
        List<ExcelExport_Artikel> ArtikelLöschEintrag = new List<ExcelExport_Artikel>();
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // Fifty-one columns, ordinals 0 to 50: ArtikelBauseits is 12, ArtikelSchein
                    // 19, ArtikelEP 21 and ArtikelFunktion 32, and ArtikelFX1 to ArtikelFX15 are
                    // 36 to 50.
                    myCMD.CommandText = @"SELECT SeitenId, ArtikelId, ArtikelProduktgruppe, ArtikelBezeichnung, ArtikelBeschreibung, ArtikelMenge, ArtikelHersteller, 
                                        ArtikelHerstellerKurz, ArtikelLieferant, ArtikelBestellnummer, ArtikelEAN, ArtikelDatenblatt, ArtikelBauseits, ArtikelLeistungsverzeichnisKurz, 
                                        ArtikelLeistungsverzeichnisLang, ArtikelZusatzfeld1, ArtikelZusatzfeld2, ArtikelBemerkung, ArtikelSonstiges, ArtikelSchein, ArtikelEinheit, 
                                        ArtikelEP, ArtikelBereich, ArtikelPositionsart, ArtikelDatei1Funktion, ArtikelDatei1Pfad, ArtikelDatei2Funktion, ArtikelDatei2Pfad, 
                                        ArtikelDatei3Funktion, ArtikelDatei3Pfad, ArtikelDatei4Funktion, ArtikelDatei4Pfad, ArtikelFunktion, ArtikelSpannung, ArtikelStrom, ArtikelLeistung, 
                                        ArtikelFX1, ArtikelFX2, ArtikelFX3, ArtikelFX4, ArtikelFX5, ArtikelFX6, ArtikelFX7, ArtikelFX8, ArtikelFX9, ArtikelFX10, ArtikelFX11, ArtikelFX12, 
                                        ArtikelFX13, ArtikelFX14, ArtikelFX15 FROM Artikel";

                    // Reader over all Artikel rows; an empty table simply skips the loop.
                    SQLiteDataReader reader = myCMD.ExecuteReader();
                    while (reader.Read())
                    {
                        // Two fields are booleans stored as text: Bauseits from ordinal 12 and
                        // Schein from ordinal 19 are true only for the exact string "true", so
                        // "false", "TRUE" or empty text all give false. Menge, EP, Spannung and
                        // the other number-like fields stay strings and are not parsed. The
                        // Anlage, Gewerk and Betriebsmittel_ fields have no column here and start
                        // empty.
                        ArtikelLöschEintrag.Add(new ExcelExport_Artikel() {SeitenID = reader.GetString(0), ArtikelID = reader.GetString(1),
                            Produktgruppe = reader.GetString(2), Bezeichnung = reader.GetString(3), Beschreibung = reader.GetString(4),
                            Menge = reader.GetString(5), Hersteller = reader.GetString(6), HerstellerKurz = reader.GetString(7),
                            Lieferant = reader.GetString(8), Bestellnummer = reader.GetString(9), EAN = reader.GetString(10),
                            Datenblatt = reader.GetString(11), Bauseits = reader.GetString(12) == "true" ? true : false, LvKurz = reader.GetString(13), LvLang = reader.GetString(14),
                            ZF1 = reader.GetString(15), ZF2 = reader.GetString(16), Bemerkung = reader.GetString(17), Sonstiges = reader.GetString(18),
                            Schein = reader.GetString(19) == "true" ? true : false, Einheit = reader.GetString(20), EP = reader.GetString(21), Bereich = reader.GetString(22),
                            Positionsart = reader.GetString(23), Datei1Funktion = reader.GetString(24), Datei1Pfad = reader.GetString(25), Datei2Funktion = reader.GetString(26), 
                            Datei2Pfad = reader.GetString(27), Datei3Funktion = reader.GetString(28), Datei3Pfad = reader.GetString(29), 
                            Datei4Funktion = reader.GetString(30), Datei4Pfad = reader.GetString(31), Funktion = reader.GetString(32), Spannung = reader.GetString(33),
                            Strom = reader.GetString(34), Leistung = reader.GetString(35), FX1 = reader.GetString(36), FX2 = reader.GetString(37),
                            FX3 = reader.GetString(38), FX4 = reader.GetString(39), FX5 = reader.GetString(40), FX6 = reader.GetString(41), FX7 = reader.GetString(42),
                            FX8 = reader.GetString(43), FX9 = reader.GetString(44), FX10 = reader.GetString(45), FX11 = reader.GetString(46), FX12 = reader.GetString(47),
                            FX13 = reader.GetString(48), FX14 = reader.GetString(49), FX15 = reader.GetString(50),
                            Anlage = string.Empty, AnlageBeschreibung = string.Empty, Gewerk = string.Empty, Betriebsmittel_Vorzeichen = string.Empty,
                            Betriebsmittel_Zähler = string.Empty, Betriebsmittel_Funktionstext = string.Empty, Betriebsmittel_Graviertext = string.Empty,
                            Betriebsmittel_Montageort = string.Empty, Betriebsmittel_TechnischeAngabe = string.Empty,
                        });
                    }
                    reader.Close();
                    transaction.Commit();
                }
                finally
                {
                    // Rolls back if Commit was not reached, which for this read only ends the
                    // transaction.
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

        // Every Artikel row read before any failure.
        return ArtikelLöschEintrag;

    }

    /// <summary>
    /// Deletes all rows of the Artikel table at Pfad inside a using-scoped transaction, so a
    /// failing DELETE leaves every row in place. ClearArtikelDetails does exactly the same.
    /// </summary>
    public void ClearArtikel(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                using (SQLiteTransaction transaction = myCon.BeginTransaction())
                {
                    // Applies to the whole table, across all SeitenId values.
                    myCMD.CommandText = @"DELETE FROM Artikel";

                    myCMD.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// The Artikel overload of SaveArtikel appends each item as a new Artikel row, all in one
    /// transaction. It writes the same 51 columns that LoadArtikel reads, so every field
    /// LoadArtikel fills from the table is written here. SaveArtikelDetails contains the same
    /// INSERT.
    /// </summary>
    public void SaveArtikel(string Pfad, List<ExcelExport_Artikel> Artikel)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            // Opening happens inside the try, so a path that cannot be opened is reported by the
            // catch and nothing is inserted.
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    string Content;
                    // Each article becomes one INSERT; the loop does not look for an existing row
                    // with the same ArtikelId.
                    foreach (var Item in Artikel)
                    {
                        #region Speichern in die Datenbank
                        // The column list and the VALUES list are both 51 entries long and must
                        // keep the same order, because SQLite pairs them by position.
                        Content = "INSERT INTO Artikel (";
                        //Spalten
                        Content += "SeitenId";
                        Content += ", ArtikelId";
                        Content += ", ArtikelProduktgruppe";
                        Content += ", ArtikelBezeichnung";
                        Content += ", ArtikelBeschreibung";
                        Content += ", ArtikelMenge";
                        Content += ", ArtikelHersteller";
                        Content += ", ArtikelHerstellerKurz";
                        Content += ", ArtikelLieferant";
                        Content += ", ArtikelBestellnummer";
                        Content += ", ArtikelEAN";
                        Content += ", ArtikelDatenblatt";
                        Content += ", ArtikelBauseits";
                        Content += ", ArtikelLeistungsverzeichnisKurz";
                        Content += ", ArtikelLeistungsverzeichnisLang";
                        Content += ", ArtikelZusatzfeld1";
                        Content += ", ArtikelZusatzfeld2";
                        Content += ", ArtikelBemerkung";
                        Content += ", ArtikelSonstiges";
                        Content += ", ArtikelSchein";
                        Content += ", ArtikelEinheit";
                        Content += ", ArtikelEP";
                        Content += ", ArtikelBereich";
                        Content += ", ArtikelPositionsart";
                        Content += ", ArtikelDatei1Funktion";
                        Content += ", ArtikelDatei1Pfad";
                        Content += ", ArtikelDatei2Funktion";
                        Content += ", ArtikelDatei2Pfad";
                        Content += ", ArtikelDatei3Funktion";
                        Content += ", ArtikelDatei3Pfad";
                        Content += ", ArtikelDatei4Funktion";
                        Content += ", ArtikelDatei4Pfad";
                        Content += ", ArtikelFunktion";
                        Content += ", ArtikelSpannung";
                        Content += ", ArtikelStrom";
                        Content += ", ArtikelLeistung";
                        Content += ", ArtikelFX1";
                        Content += ", ArtikelFX2";
                        Content += ", ArtikelFX3";
                        Content += ", ArtikelFX4";
                        Content += ", ArtikelFX5";
                        Content += ", ArtikelFX6";
                        Content += ", ArtikelFX7";
                        Content += ", ArtikelFX8";
                        Content += ", ArtikelFX9";
                        Content += ", ArtikelFX10";
                        Content += ", ArtikelFX11";
                        Content += ", ArtikelFX12";
                        Content += ", ArtikelFX13";
                        Content += ", ArtikelFX14";
                        Content += ", ArtikelFX15";
                        Content += ") VALUES (";
                        //Werte
                        Content += "@SeitenId";
                        Content += ", @ArtikelId";
                        Content += ", @ArtikelProduktgruppe";
                        Content += ", @ArtikelBezeichnung";
                        Content += ", @ArtikelBeschreibung";
                        Content += ", @ArtikelMenge";
                        Content += ", @ArtikelHersteller";
                        Content += ", @ArtikelHerstellerKurz";
                        Content += ", @ArtikelLieferant";
                        Content += ", @ArtikelBestellnummer";
                        Content += ", @ArtikelEAN";
                        Content += ", @ArtikelDatenblatt";
                        Content += ", @ArtikelBauseits";
                        Content += ", @ArtikelLeistungsverzeichnisKurz";
                        Content += ", @ArtikelLeistungsverzeichnisLang";
                        Content += ", @ArtikelZusatzfeld1";
                        Content += ", @ArtikelZusatzfeld2";
                        Content += ", @ArtikelBemerkung";
                        Content += ", @ArtikelSonstiges";
                        Content += ", @ArtikelSchein";
                        Content += ", @ArtikelEinheit";
                        Content += ", @ArtikelEP";
                        Content += ", @ArtikelBereich";
                        Content += ", @ArtikelPositionsart";
                        Content += ", @ArtikelDatei1Funktion";
                        Content += ", @ArtikelDatei1Pfad";
                        Content += ", @ArtikelDatei2Funktion";
                        Content += ", @ArtikelDatei2Pfad";
                        Content += ", @ArtikelDatei3Funktion";
                        Content += ", @ArtikelDatei3Pfad";
                        Content += ", @ArtikelDatei4Funktion";
                        Content += ", @ArtikelDatei4Pfad";
                        Content += ", @ArtikelFunktion";
                        Content += ", @ArtikelSpannung";
                        Content += ", @ArtikelStrom";
                        Content += ", @ArtikelLeistung";
                        Content += ", @ArtikelFX1";
                        Content += ", @ArtikelFX2";
                        Content += ", @ArtikelFX3";
                        Content += ", @ArtikelFX4";
                        Content += ", @ArtikelFX5";
                        Content += ", @ArtikelFX6";
                        Content += ", @ArtikelFX7";
                        Content += ", @ArtikelFX8";
                        Content += ", @ArtikelFX9";
                        Content += ", @ArtikelFX10";
                        Content += ", @ArtikelFX11";
                        Content += ", @ArtikelFX12";
                        Content += ", @ArtikelFX13";
                        Content += ", @ArtikelFX14";
                        Content += ", @ArtikelFX15";
                        Content += ")";

                        myCMD.CommandText = Content;

                        // Removes the previous article's 51 bindings before the current ones are
                        // added.
                        myCMD.Parameters.Clear();
                        myCMD.Parameters.AddWithValue("@SeitenId", Item.SeitenID);
                        myCMD.Parameters.AddWithValue("@ArtikelId", Item.ArtikelID);
                        myCMD.Parameters.AddWithValue("@ArtikelProduktgruppe", Item.Produktgruppe);
                        myCMD.Parameters.AddWithValue("@ArtikelBezeichnung", Item.Bezeichnung);
                        myCMD.Parameters.AddWithValue("@ArtikelBeschreibung", Item.Beschreibung);
                        myCMD.Parameters.AddWithValue("@ArtikelMenge", Item.Menge);
                        myCMD.Parameters.AddWithValue("@ArtikelHersteller", Item.Hersteller);
                        myCMD.Parameters.AddWithValue("@ArtikelHerstellerKurz", Item.HerstellerKurz);
                        myCMD.Parameters.AddWithValue("@ArtikelLieferant", Item.Lieferant);
                        myCMD.Parameters.AddWithValue("@ArtikelBestellnummer", Item.Bestellnummer);
                        myCMD.Parameters.AddWithValue("@ArtikelEAN", Item.EAN);
                        myCMD.Parameters.AddWithValue("@ArtikelDatenblatt", Item.Datenblatt);
                        // Stored as the literal text "true" or "false" because the Load methods
                        // turn only the exact string "true" back into true. A number or a
                        // differently cased word here would load as false; for example, Bauseits
                        // true is stored as "true" and loads back as true.
                        myCMD.Parameters.AddWithValue("@ArtikelBauseits", Item.Bauseits == true ? "true" : "false");
                        myCMD.Parameters.AddWithValue("@ArtikelLeistungsverzeichnisKurz", Item.LvKurz);
                        myCMD.Parameters.AddWithValue("@ArtikelLeistungsverzeichnisLang", Item.LvLang);
                        myCMD.Parameters.AddWithValue("@ArtikelZusatzfeld1", Item.ZF1);
                        myCMD.Parameters.AddWithValue("@ArtikelZusatzfeld2", Item.ZF2);
                        myCMD.Parameters.AddWithValue("@ArtikelBemerkung", Item.Bemerkung);
                        myCMD.Parameters.AddWithValue("@ArtikelSonstiges", Item.Sonstiges);
                        // Uses the same text encoding as Bauseits, which LoadArtikel compares
                        // against "true" at ordinal 19.
                        myCMD.Parameters.AddWithValue("@ArtikelSchein", Item.Schein == true ? "true" : "false");
                        myCMD.Parameters.AddWithValue("@ArtikelEinheit", Item.Einheit);
                        // EP, like Menge and the FX fields, is filled from GetString in
                        // LoadArtikel and passed through here without conversion.
                        myCMD.Parameters.AddWithValue("@ArtikelEP", Item.EP);
                        myCMD.Parameters.AddWithValue("@ArtikelBereich", Item.Bereich);
                        myCMD.Parameters.AddWithValue("@ArtikelPositionsart", Item.Positionsart);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei1Funktion", Item.Datei1Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei1Pfad", Item.Datei1Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei2Funktion", Item.Datei2Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei2Pfad", Item.Datei2Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei3Funktion", Item.Datei3Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei3Pfad", Item.Datei3Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei4Funktion", Item.Datei4Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei4Pfad", Item.Datei4Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelFunktion", Item.Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelSpannung", Item.Spannung);
                        myCMD.Parameters.AddWithValue("@ArtikelStrom", Item.Strom);
                        myCMD.Parameters.AddWithValue("@ArtikelLeistung", Item.Leistung);
                        myCMD.Parameters.AddWithValue("@ArtikelFX1", Item.FX1);
                        myCMD.Parameters.AddWithValue("@ArtikelFX2", Item.FX2);
                        myCMD.Parameters.AddWithValue("@ArtikelFX3", Item.FX3);
                        myCMD.Parameters.AddWithValue("@ArtikelFX4", Item.FX4);
                        myCMD.Parameters.AddWithValue("@ArtikelFX5", Item.FX5);
                        myCMD.Parameters.AddWithValue("@ArtikelFX6", Item.FX6);
                        myCMD.Parameters.AddWithValue("@ArtikelFX7", Item.FX7);
                        myCMD.Parameters.AddWithValue("@ArtikelFX8", Item.FX8);
                        myCMD.Parameters.AddWithValue("@ArtikelFX9", Item.FX9);
                        myCMD.Parameters.AddWithValue("@ArtikelFX10", Item.FX10);
                        myCMD.Parameters.AddWithValue("@ArtikelFX11", Item.FX11);
                        myCMD.Parameters.AddWithValue("@ArtikelFX12", Item.FX12);
                        myCMD.Parameters.AddWithValue("@ArtikelFX13", Item.FX13);
                        myCMD.Parameters.AddWithValue("@ArtikelFX14", Item.FX14);
                        myCMD.Parameters.AddWithValue("@ArtikelFX15", Item.FX15);
                        
                        // Appends one Artikel row. Without a prior ClearArtikel the table keeps
                        // its old rows alongside the new ones.
                        myCMD.ExecuteNonQuery();
                        #endregion
                    }
                    // Commits all articles of the list at once; an exception before this point
                    // leaves none of them stored.
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

    }

    /// <summary>
    /// Artikeleintrag aus der Templatedatenbank laden
    /// </summary>
    public List<ExcelExport_Artikel> LoadArtikelDetails(string sLoadPath)
    {
        // The query, ordinals and mapping, including the "true" comparison for Bauseits and
        // Schein, are the same as in LoadArtikel. The two methods differ only in the path their
        // callers pass, here sLoadPath.
        string mySQLConnection = "Data Source=" + sLoadPath + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        // Created before the try, so the caller always receives a list, which is empty if Open or
        // the query fails.
        List<ExcelExport_Artikel> ArtikelLöschEintrag = new List<ExcelExport_Artikel>();
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // The same 51 columns in the same order as LoadArtikel; if the Artikel table
                    // changes, both queries and both mappings need the same edit.
                    myCMD.CommandText = @"SELECT SeitenId, ArtikelId, ArtikelProduktgruppe, ArtikelBezeichnung, ArtikelBeschreibung, ArtikelMenge, ArtikelHersteller, 
                                        ArtikelHerstellerKurz, ArtikelLieferant, ArtikelBestellnummer, ArtikelEAN, ArtikelDatenblatt, ArtikelBauseits, ArtikelLeistungsverzeichnisKurz, 
                                        ArtikelLeistungsverzeichnisLang, ArtikelZusatzfeld1, ArtikelZusatzfeld2, ArtikelBemerkung, ArtikelSonstiges, ArtikelSchein, ArtikelEinheit, 
                                        ArtikelEP, ArtikelBereich, ArtikelPositionsart, ArtikelDatei1Funktion, ArtikelDatei1Pfad, ArtikelDatei2Funktion, ArtikelDatei2Pfad, 
                                        ArtikelDatei3Funktion, ArtikelDatei3Pfad, ArtikelDatei4Funktion, ArtikelDatei4Pfad, ArtikelFunktion, ArtikelSpannung, ArtikelStrom, ArtikelLeistung, 
                                        ArtikelFX1, ArtikelFX2, ArtikelFX3, ArtikelFX4, ArtikelFX5, ArtikelFX6, ArtikelFX7, ArtikelFX8, ArtikelFX9, ArtikelFX10, ArtikelFX11, ArtikelFX12, 
                                        ArtikelFX13, ArtikelFX14, ArtikelFX15 FROM Artikel";

                    // Rows arrive without an ORDER BY, so the list follows SQLite's order.
                    SQLiteDataReader reader = myCMD.ExecuteReader();
                    while (reader.Read())
                    {
                        ArtikelLöschEintrag.Add(new ExcelExport_Artikel() {SeitenID = reader.GetString(0), ArtikelID = reader.GetString(1),
                            Produktgruppe = reader.GetString(2), Bezeichnung = reader.GetString(3), Beschreibung = reader.GetString(4),
                            Menge = reader.GetString(5), Hersteller = reader.GetString(6), HerstellerKurz = reader.GetString(7),
                            Lieferant = reader.GetString(8), Bestellnummer = reader.GetString(9), EAN = reader.GetString(10),
                            Datenblatt = reader.GetString(11), Bauseits = reader.GetString(12) == "true" ? true : false, LvKurz = reader.GetString(13), LvLang = reader.GetString(14),
                            ZF1 = reader.GetString(15), ZF2 = reader.GetString(16), Bemerkung = reader.GetString(17), Sonstiges = reader.GetString(18),
                            Schein = reader.GetString(19) == "true" ? true : false, Einheit = reader.GetString(20), EP = reader.GetString(21), Bereich = reader.GetString(22),
                            Positionsart = reader.GetString(23), Datei1Funktion = reader.GetString(24), Datei1Pfad = reader.GetString(25), Datei2Funktion = reader.GetString(26), 
                            Datei2Pfad = reader.GetString(27), Datei3Funktion = reader.GetString(28), Datei3Pfad = reader.GetString(29), 
                            Datei4Funktion = reader.GetString(30), Datei4Pfad = reader.GetString(31), Funktion = reader.GetString(32), Spannung = reader.GetString(33),
                            Strom = reader.GetString(34), Leistung = reader.GetString(35), FX1 = reader.GetString(36), FX2 = reader.GetString(37),
                            FX3 = reader.GetString(38), FX4 = reader.GetString(39), FX5 = reader.GetString(40), FX6 = reader.GetString(41), FX7 = reader.GetString(42),
                            FX8 = reader.GetString(43), FX9 = reader.GetString(44), FX10 = reader.GetString(45), FX11 = reader.GetString(46), FX12 = reader.GetString(47),
                            FX13 = reader.GetString(48), FX14 = reader.GetString(49), FX15 = reader.GetString(50),
                            Anlage = string.Empty, AnlageBeschreibung = string.Empty, Gewerk = string.Empty, Betriebsmittel_Vorzeichen = string.Empty,
                            Betriebsmittel_Zähler = string.Empty, Betriebsmittel_Funktionstext = string.Empty, Betriebsmittel_Graviertext = string.Empty,
                            Betriebsmittel_Montageort = string.Empty, Betriebsmittel_TechnischeAngabe = string.Empty,                            
                        });
                    }
                    reader.Close();
                    transaction.Commit();
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            // Errors reading the database at sLoadPath are shown here and not rethrown.
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();

        return ArtikelLöschEintrag;

    }

    /// <summary>
    /// Deletes every row of the Artikel table at Pfad with the same body as ClearArtikel. It
    /// empties the table before SaveArtikelDetails when the stored set should match the new list.
    /// </summary>
    public void ClearArtikelDetails(string Pfad)
    {
        string mySQLConnection = "Data Source=" + Pfad + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // Disposed by using, so a failing DELETE is rolled back.
                using (SQLiteTransaction transaction = myCon.BeginTransaction())
                {
                    myCMD.CommandText = @"DELETE FROM Artikel";

                    myCMD.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        myCon.Dispose();
    }

    /// <summary>
    /// Artikeleintrag in die Templatedatenbank speichern
    /// </summary>
    public void SaveArtikelDetails(string sSavePath, List<ExcelExport_Artikel> SelectedArtikel)
    {
        // Appends each item of SelectedArtikel to the Artikel table at sSavePath with the same
        // 51-column INSERT and the same "true"/"false" encoding as the Artikel SaveArtikel
        // overload. All inserts share one transaction, which stores either the whole list or, on
        // any failure, none of it.
        string mySQLConnection = "Data Source=" + sSavePath + ";Version=3;";
        SQLiteConnection myCon = new SQLiteConnection(mySQLConnection);
        myCon.ParseViaFramework = true;  //zur Unicode-Unterstützung
        try
        {
            myCon.Open();
            using (SQLiteCommand myCMD = new SQLiteCommand(myCon))
            {
                // One transaction for all selected articles, committed only after the last insert.
                SQLiteTransaction transaction = myCon.BeginTransaction();
                try
                {
                    // An empty list commits with nothing inserted, and a null list throws here and
                    // is reported by the catch.
                    foreach (ExcelExport_Artikel Item in SelectedArtikel)
                    {
                        // Declared inside the loop, so each item builds a fresh statement text,
                        // which is the same for every item.
                        string sContent;
                        sContent = "INSERT INTO Artikel (";
                        //Spalten
                        sContent += "SeitenId";
                        sContent += ", ArtikelId";
                        sContent += ", ArtikelProduktgruppe";
                        sContent += ", ArtikelBezeichnung";
                        sContent += ", ArtikelBeschreibung";
                        sContent += ", ArtikelMenge";
                        sContent += ", ArtikelHersteller";
                        sContent += ", ArtikelHerstellerKurz";
                        sContent += ", ArtikelLieferant";
                        sContent += ", ArtikelBestellnummer";
                        sContent += ", ArtikelEAN";
                        sContent += ", ArtikelDatenblatt";
                        sContent += ", ArtikelBauseits";
                        sContent += ", ArtikelLeistungsverzeichnisKurz";
                        sContent += ", ArtikelLeistungsverzeichnisLang";
                        sContent += ", ArtikelZusatzfeld1";
                        sContent += ", ArtikelZusatzfeld2";
                        sContent += ", ArtikelBemerkung";
                        sContent += ", ArtikelSonstiges";
                        sContent += ", ArtikelSchein";
                        sContent += ", ArtikelEinheit";
                        sContent += ", ArtikelEP";
                        sContent += ", ArtikelBereich";
                        sContent += ", ArtikelPositionsart";
                        sContent += ", ArtikelDatei1Funktion";
                        sContent += ", ArtikelDatei1Pfad";
                        sContent += ", ArtikelDatei2Funktion";
                        sContent += ", ArtikelDatei2Pfad";
                        sContent += ", ArtikelDatei3Funktion";
                        sContent += ", ArtikelDatei3Pfad";
                        sContent += ", ArtikelDatei4Funktion";
                        sContent += ", ArtikelDatei4Pfad";
                        sContent += ", ArtikelFunktion";
                        sContent += ", ArtikelSpannung";
                        sContent += ", ArtikelStrom";
                        sContent += ", ArtikelLeistung";
                        sContent += ", ArtikelFX1";
                        sContent += ", ArtikelFX2";
                        sContent += ", ArtikelFX3";
                        sContent += ", ArtikelFX4";
                        sContent += ", ArtikelFX5";
                        sContent += ", ArtikelFX6";
                        sContent += ", ArtikelFX7";
                        sContent += ", ArtikelFX8";
                        sContent += ", ArtikelFX9";
                        sContent += ", ArtikelFX10";
                        sContent += ", ArtikelFX11";
                        sContent += ", ArtikelFX12";
                        sContent += ", ArtikelFX13";
                        sContent += ", ArtikelFX14";
                        sContent += ", ArtikelFX15";
                        sContent += ") VALUES (";
                        //Werte
                        sContent += "@SeitenId";
                        sContent += ", @ArtikelId";
                        sContent += ", @ArtikelProduktgruppe";
                        sContent += ", @ArtikelBezeichnung";
                        sContent += ", @ArtikelBeschreibung";
                        sContent += ", @ArtikelMenge";
                        sContent += ", @ArtikelHersteller";
                        sContent += ", @ArtikelHerstellerKurz";
                        sContent += ", @ArtikelLieferant";
                        sContent += ", @ArtikelBestellnummer";
                        sContent += ", @ArtikelEAN";
                        sContent += ", @ArtikelDatenblatt";
                        sContent += ", @ArtikelBauseits";
                        sContent += ", @ArtikelLeistungsverzeichnisKurz";
                        sContent += ", @ArtikelLeistungsverzeichnisLang";
                        sContent += ", @ArtikelZusatzfeld1";
                        sContent += ", @ArtikelZusatzfeld2";
                        sContent += ", @ArtikelBemerkung";
                        sContent += ", @ArtikelSonstiges";
                        sContent += ", @ArtikelSchein";
                        sContent += ", @ArtikelEinheit";
                        sContent += ", @ArtikelEP";
                        sContent += ", @ArtikelBereich";
                        sContent += ", @ArtikelPositionsart";
                        sContent += ", @ArtikelDatei1Funktion";
                        sContent += ", @ArtikelDatei1Pfad";
                        sContent += ", @ArtikelDatei2Funktion";
                        sContent += ", @ArtikelDatei2Pfad";
                        sContent += ", @ArtikelDatei3Funktion";
                        sContent += ", @ArtikelDatei3Pfad";
                        sContent += ", @ArtikelDatei4Funktion";
                        sContent += ", @ArtikelDatei4Pfad";
                        sContent += ", @ArtikelFunktion";
                        sContent += ", @ArtikelSpannung";
                        sContent += ", @ArtikelStrom";
                        sContent += ", @ArtikelLeistung";
                        sContent += ", @ArtikelFX1";
                        sContent += ", @ArtikelFX2";
                        sContent += ", @ArtikelFX3";
                        sContent += ", @ArtikelFX4";
                        sContent += ", @ArtikelFX5";
                        sContent += ", @ArtikelFX6";
                        sContent += ", @ArtikelFX7";
                        sContent += ", @ArtikelFX8";
                        sContent += ", @ArtikelFX9";
                        sContent += ", @ArtikelFX10";
                        sContent += ", @ArtikelFX11";
                        sContent += ", @ArtikelFX12";
                        sContent += ", @ArtikelFX13";
                        sContent += ", @ArtikelFX14";
                        sContent += ", @ArtikelFX15";
                        sContent += ")";

                        myCMD.CommandText = sContent;

                        // Clears the previous item's bindings; without this the command would
                        // gather 51 more parameters per item.
                        myCMD.Parameters.Clear();
                        myCMD.Parameters.AddWithValue("@SeitenId", Item.SeitenID);
                        myCMD.Parameters.AddWithValue("@ArtikelId", Item.ArtikelID);
                        myCMD.Parameters.AddWithValue("@ArtikelProduktgruppe", Item.Produktgruppe);
                        myCMD.Parameters.AddWithValue("@ArtikelBezeichnung", Item.Bezeichnung);
                        myCMD.Parameters.AddWithValue("@ArtikelBeschreibung", Item.Beschreibung);
                        myCMD.Parameters.AddWithValue("@ArtikelMenge", Item.Menge);
                        myCMD.Parameters.AddWithValue("@ArtikelHersteller", Item.Hersteller);
                        myCMD.Parameters.AddWithValue("@ArtikelHerstellerKurz", Item.HerstellerKurz);
                        myCMD.Parameters.AddWithValue("@ArtikelLieferant", Item.Lieferant);
                        myCMD.Parameters.AddWithValue("@ArtikelBestellnummer", Item.Bestellnummer);
                        myCMD.Parameters.AddWithValue("@ArtikelEAN", Item.EAN);
                        myCMD.Parameters.AddWithValue("@ArtikelDatenblatt", Item.Datenblatt);
                        // Encoded as "true"/"false" so that LoadArtikelDetails, comparing against
                        // "true", reads it back unchanged; Schein below follows the same rule.
                        myCMD.Parameters.AddWithValue("@ArtikelBauseits", Item.Bauseits == true ? "true" : "false");
                        myCMD.Parameters.AddWithValue("@ArtikelLeistungsverzeichnisKurz", Item.LvKurz);
                        myCMD.Parameters.AddWithValue("@ArtikelLeistungsverzeichnisLang", Item.LvLang);
                        myCMD.Parameters.AddWithValue("@ArtikelZusatzfeld1", Item.ZF1);
                        myCMD.Parameters.AddWithValue("@ArtikelZusatzfeld2", Item.ZF2);
                        myCMD.Parameters.AddWithValue("@ArtikelBemerkung", Item.Bemerkung);
                        myCMD.Parameters.AddWithValue("@ArtikelSonstiges", Item.Sonstiges);
                        myCMD.Parameters.AddWithValue("@ArtikelSchein", Item.Schein == true ? "true" : "false");
                        myCMD.Parameters.AddWithValue("@ArtikelEinheit", Item.Einheit);
                        myCMD.Parameters.AddWithValue("@ArtikelEP", Item.EP);
                        myCMD.Parameters.AddWithValue("@ArtikelBereich", Item.Bereich);
                        myCMD.Parameters.AddWithValue("@ArtikelPositionsart", Item.Positionsart);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei1Funktion", Item.Datei1Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei1Pfad", Item.Datei1Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei2Funktion", Item.Datei2Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei2Pfad", Item.Datei2Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei3Funktion", Item.Datei3Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei3Pfad", Item.Datei3Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei4Funktion", Item.Datei4Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelDatei4Pfad", Item.Datei4Pfad);
                        myCMD.Parameters.AddWithValue("@ArtikelFunktion", Item.Funktion);
                        myCMD.Parameters.AddWithValue("@ArtikelSpannung", Item.Spannung);
                        myCMD.Parameters.AddWithValue("@ArtikelStrom", Item.Strom);
                        myCMD.Parameters.AddWithValue("@ArtikelLeistung", Item.Leistung);
                        myCMD.Parameters.AddWithValue("@ArtikelFX1", Item.FX1);
                        myCMD.Parameters.AddWithValue("@ArtikelFX2", Item.FX2);
                        myCMD.Parameters.AddWithValue("@ArtikelFX3", Item.FX3);
                        myCMD.Parameters.AddWithValue("@ArtikelFX4", Item.FX4);
                        myCMD.Parameters.AddWithValue("@ArtikelFX5", Item.FX5);
                        myCMD.Parameters.AddWithValue("@ArtikelFX6", Item.FX6);
                        myCMD.Parameters.AddWithValue("@ArtikelFX7", Item.FX7);
                        myCMD.Parameters.AddWithValue("@ArtikelFX8", Item.FX8);
                        myCMD.Parameters.AddWithValue("@ArtikelFX9", Item.FX9);
                        myCMD.Parameters.AddWithValue("@ArtikelFX10", Item.FX10);
                        myCMD.Parameters.AddWithValue("@ArtikelFX11", Item.FX11);
                        myCMD.Parameters.AddWithValue("@ArtikelFX12", Item.FX12);
                        myCMD.Parameters.AddWithValue("@ArtikelFX13", Item.FX13);
                        myCMD.Parameters.AddWithValue("@ArtikelFX14", Item.FX14);
                        myCMD.Parameters.AddWithValue("@ArtikelFX15", Item.FX15);

                        // Inserts the current article; rows already in the table at sSavePath are
                        // kept.
                        myCMD.ExecuteNonQuery();
                    }
                    // Commit makes all rows of this call visible together and is skipped if any
                    // insert threw.
                    transaction.Commit();
                }
                finally
                {
                    // Disposing the uncommitted transaction after an exception rolls back every
                    // insert made in this call.
                    if (transaction != null) transaction.Dispose();
                }
            }
            myCon.Close();
        }
        catch (Exception e)
        {
            // Reports a failed save; the caller gets neither a return value nor an exception to
            // detect it.
            Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        try
        {
            myCon.Close();
        }
        catch
        {
        }
        // Releases the connection in every case, after the guarded Close above.
        myCon.Dispose();
    }

}
