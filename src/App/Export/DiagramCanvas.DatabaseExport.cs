/*
 * Writes the canvas's in-memory collections into an SQLite project database and removes them
 * again, keyed by a revision string. ExportProject opens one connection and one transaction. It
 * then walks seven collections in a fixed order: counter records, data points, articles, article
 * variants, cables, document rules and category records. A single command is reused throughout,
 * with its text and parameters rebuilt for each row. Every row carries the revision passed in, and
 * DeleteProjectData deletes by that same revision from the same seven tables, so the two methods
 * act as a pair. Both methods show any exception in a message box instead of passing it to the
 * caller.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO.Compression;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Microsoft.WindowsAPICodePack.Dialogs;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace App.Export
{
	public sealed partial class DiagramCanvas : Canvas
	{
		/// <summary>
		/// Inserts one row per item from each of the seven collections, all tagged with revision,
		/// inside a single transaction. It returns nothing and reports failure only through the
		/// message box, so a caller cannot tell a failed export from a successful one. Because
		/// every statement is Insert Or Ignore, exporting the same revision twice keeps the earlier
		/// row wherever a key conflict arises. Call DeleteProjectData with that revision first to
		/// replace the rows instead.
		/// </summary>
		public void ExportProject(string revision)
		{
			using SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.ConnectionFormat, DatabasePath));
			// ParseViaFramework makes System.Data.SQLite parse the connection string with the
			// framework's connection-string rules instead of its own parser; it has to be set
			// before Open, which reads the string.
			sQLiteConnection.ParseViaFramework = true;
			// The try covers opening, all inserts and the commit. An exception thrown before
			// Commit leaves the transaction's using block without a commit, and disposing the
			// transaction rolls back every insert made by this call.
			try
			{
				// If the database file cannot be opened, Open throws and control goes to the catch
				// like any other failure, with nothing written.
				sQLiteConnection.Open();
				using SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
				// One transaction spans all seven tables, so their rows are committed together. It
				// also keeps SQLite from committing each of the many single-row inserts on its
				// own.
				using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
				{
					// Strukturelement rows: ten columns bound by name to @1 through @10, one row
					// per counter record.
					foreach (CounterRecord item in CounterRecords)
					{
						// CommandText is rebuilt at the top of every iteration because all seven
						// loops share the same command object. The first line assigns with = so
						// the previous table's text is discarded before the += pieces are
						// appended.
						sQLiteCommand.CommandText = "Insert or Ignore into Strukturelement (";
						sQLiteCommand.CommandText += "'Revision','ID','Vorzeichen','Zaehler','AnzahlDerZeichen','ZKorrekturFaktor','ZKorrekturStellen','Eingabetyp','Format','Auswertung'";
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10);";
						// Parameters.Clear runs before binding because every loop and every row
						// reuses names such as @1. Without it, each AddWithValue would add another
						// parameter of the same name next to the old one instead of replacing its
						// value.
						sQLiteCommand.Parameters.Clear();
						// The revision argument goes into every row of every table; it is the only
						// column DeleteProjectData filters on.
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item.GetId());
						sQLiteCommand.Parameters.AddWithValue("@3", item.Vorzeichen);
						sQLiteCommand.Parameters.AddWithValue("@4", item.Zähler);
						// Character count, correction factor, correction digits, input type,
						// format and evaluation all come from getter methods, so whatever
						// conversion those methods apply is what lands in the table.
						sQLiteCommand.Parameters.AddWithValue("@5", item.GetCharacterCount());
						sQLiteCommand.Parameters.AddWithValue("@6", item.GetCorrectionFactor());
						sQLiteCommand.Parameters.AddWithValue("@7", item.GetCorrectionDigits());
						sQLiteCommand.Parameters.AddWithValue("@8", item.GetInputType());
						sQLiteCommand.Parameters.AddWithValue("@9", item.GetFormat());
						sQLiteCommand.Parameters.AddWithValue("@10", item.GetEvaluation());
						// Runs once per item. With Insert or Ignore, a row that would violate a
						// uniqueness or primary-key constraint of the table is skipped without an
						// error, and the loop simply continues.
						sQLiteCommand.ExecuteNonQuery();
					}
					// Element rows from dataPoints have thirty columns. The first fifteen are
					// bound to the item's properties and ID getters, and the remaining fifteen
					// receive fixed values written directly in the SQL text.
					foreach (DataPoint item2 in dataPoints)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into Element (";
						sQLiteCommand.CommandText += "'Revision','ID','ZugehoerigeID','Art','Kommunikation','Funktion','FunktionKurz','Signal','Vorzeichen','Zaehler',";
						sQLiteCommand.CommandText += "'Typ','Bemerkung','Sonstiges','FunktionAusFL','Zusatzinformation',";
						sQLiteCommand.CommandText += "'Kuerzel1','Bezeichnung1','ISOZeichen1','AnlagenNr1',";
						sQLiteCommand.CommandText += "'Kuerzel2','Bezeichnung2','ISOZeichen2','AnlagenNr2',";
						sQLiteCommand.CommandText += "'Kuerzel3','Bezeichnung3','ISOZeichen3','AnlagenNr3',";
						sQLiteCommand.CommandText += "'KVRelevant','MessbarRelevant','BrandschutzRelevant'";
						// The VALUES list pairs with the column list by position. @1 to @15 cover
						// Revision through Zusatzinformation, and the fifteen literal entries
						// after them fill Kuerzel1 through BrandschutzRelevant. Adding a column
						// therefore means adding an entry at the same position here.
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\")";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item2.GetId());
						sQLiteCommand.Parameters.AddWithValue("@3", item2.GetParentId());
						sQLiteCommand.Parameters.AddWithValue("@4", item2.Art);
						sQLiteCommand.Parameters.AddWithValue("@5", item2.Kommunikation);
						sQLiteCommand.Parameters.AddWithValue("@6", item2.Funktion);
						sQLiteCommand.Parameters.AddWithValue("@7", item2.FunktionKurz);
						sQLiteCommand.Parameters.AddWithValue("@8", item2.Signal);
						sQLiteCommand.Parameters.AddWithValue("@9", item2.Vorzeichen);
						sQLiteCommand.Parameters.AddWithValue("@10", item2.Zähler);
						sQLiteCommand.Parameters.AddWithValue("@11", item2.Typ);
						sQLiteCommand.Parameters.AddWithValue("@12", item2.Bemerkung);
						sQLiteCommand.Parameters.AddWithValue("@13", item2.Sonstiges);
						sQLiteCommand.Parameters.AddWithValue("@14", item2.Funktion_Funktionsliste);
						sQLiteCommand.Parameters.AddWithValue("@15", item2.Zusatzfeld);
						sQLiteCommand.Parameters.AddWithValue("@16", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@17", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@18", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@19", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@20", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@21", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@22", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@23", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@24", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@25", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@26", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@27", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@28", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@29", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@30", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@31", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@32", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@33", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@34", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@35", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@36", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@37", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@38", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@39", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@40", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@41", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@42", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@43", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@44", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@45", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@46", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@47", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@48", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@49", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@50", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@51", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@52", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@53", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@54", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@55", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@56", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@57", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@58", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@59", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@60", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@61", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@62", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@63", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@64", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@65", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@66", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@67", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@68", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@69", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@70", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@71", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@72", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@73", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@74", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@75", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@76", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@77", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@78", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@79", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@80", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@81", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@82", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@83", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@84", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@85", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@86", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@87", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@88", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@89", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@90", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@91", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@92", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@93", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@94", string.Empty);
						sQLiteCommand.Parameters.AddWithValue("@95", string.Empty);
						// Each data point yields one Element row; an empty dataPoints collection
						// adds none and the export goes on to the next table.
						sQLiteCommand.ExecuteNonQuery();
					}
					// Material rows from ProductRecords: fifty-one columns bound by name. The
					// placeholder names jump from @22 to @89; SQLite binds each placeholder by its
					// name, so the gap is harmless. What matters is that the n-th placeholder in
					// VALUES sits at the same position as the n-th column name.
					foreach (Article item3 in ProductRecords)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into Material (";
						sQLiteCommand.CommandText += "'Revision','ID','Produktgruppe','Bezeichnung','Beschreibung','Menge','Hersteller','HerstellerKurz','Lieferant','Bestellnummer',";
						sQLiteCommand.CommandText += "'EAN','Einheit','Bauseits','LvKurz','LvLang','ZF1','ZF2','Bemerkung','Sonstiges','Schein',";
						sQLiteCommand.CommandText += "'Einheit','EP','Bereich','Positionsart',";
						sQLiteCommand.CommandText += "'Datei1Typ','Datei1Pfad','Datei2Typ','Datei2Pfad','Datei3Typ','Datei3Pfad','Datei4Typ','Datei4Pfad',";
						sQLiteCommand.CommandText += "'Funktion','Spannung','Strom','Leistung','FX1','FX2','FX3','FX4','FX5','FX6','FX7','FX8','FX9','FX10','FX11','FX12','FX13','FX14','FX15'";
						// Example of the mapping: the 23rd column, Bereich, pairs with the 23rd
						// placeholder, @89, which is bound to item3.Bereich. The last column,
						// FX15, pairs with @117, bound to item3.FX15. The list holds 22
						// placeholders from @1 to @22 and 29 from @89 to @117, 51 in all, one per
						// column.
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16,@17,@18,@19,@20,@21,@22,@89,@90,@91,@92,@93,@94,@95,@96,@97,@98,@99,@100,@101,@102,@103,@104,@105,@106,@107,@108,@109,@110,@111,@112,@113,@114,@115,@116,@117);";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item3.GetId());
						sQLiteCommand.Parameters.AddWithValue("@3", item3.Produktgruppe);
						sQLiteCommand.Parameters.AddWithValue("@4", item3.Bezeichnung);
						sQLiteCommand.Parameters.AddWithValue("@5", item3.Beschreibung);
						sQLiteCommand.Parameters.AddWithValue("@6", item3.Menge);
						sQLiteCommand.Parameters.AddWithValue("@7", item3.Hersteller);
						sQLiteCommand.Parameters.AddWithValue("@8", item3.HerstellerKurz);
						sQLiteCommand.Parameters.AddWithValue("@9", item3.Lieferant);
						sQLiteCommand.Parameters.AddWithValue("@10", item3.Bestellnummer);
						sQLiteCommand.Parameters.AddWithValue("@11", item3.EAN);
						sQLiteCommand.Parameters.AddWithValue("@12", item3.GetUnitName());
						// Boolean properties are stored as text, "X" when true and an empty string
						// when false, so they appear in the table as "X" and "" rather than as 1
						// and 0.
						sQLiteCommand.Parameters.AddWithValue("@13", item3.Bauseits ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@14", item3.LvKurz);
						sQLiteCommand.Parameters.AddWithValue("@15", item3.LvLang);
						sQLiteCommand.Parameters.AddWithValue("@16", item3.ZF1);
						sQLiteCommand.Parameters.AddWithValue("@17", item3.ZF2);
						sQLiteCommand.Parameters.AddWithValue("@18", item3.Bemerkung);
						sQLiteCommand.Parameters.AddWithValue("@19", item3.Sonstiges);
						sQLiteCommand.Parameters.AddWithValue("@20", item3.Schein ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@21", item3.Einheit);
						sQLiteCommand.Parameters.AddWithValue("@22", item3.EP);
						sQLiteCommand.Parameters.AddWithValue("@89", item3.Bereich);
						sQLiteCommand.Parameters.AddWithValue("@90", item3.Positionsart);
						// File types come from GetFile1Type through GetFile4Type, while the paths
						// come straight from the Datei1Pfad to Datei4Pfad properties. Each type
						// placeholder comes just before its path, matching the column pairs
						// Datei1Typ, Datei1Pfad and so on.
						sQLiteCommand.Parameters.AddWithValue("@91", item3.GetFile1Type());
						sQLiteCommand.Parameters.AddWithValue("@92", item3.Datei1Pfad);
						sQLiteCommand.Parameters.AddWithValue("@93", item3.GetFile2Type());
						sQLiteCommand.Parameters.AddWithValue("@94", item3.Datei2Pfad);
						sQLiteCommand.Parameters.AddWithValue("@95", item3.GetFile3Type());
						sQLiteCommand.Parameters.AddWithValue("@96", item3.Datei3Pfad);
						sQLiteCommand.Parameters.AddWithValue("@97", item3.GetFile4Type());
						sQLiteCommand.Parameters.AddWithValue("@98", item3.Datei4Pfad);
						sQLiteCommand.Parameters.AddWithValue("@99", item3.Funktion);
						sQLiteCommand.Parameters.AddWithValue("@100", item3.Spannung);
						sQLiteCommand.Parameters.AddWithValue("@101", item3.Strom);
						sQLiteCommand.Parameters.AddWithValue("@102", item3.Leistung);
						sQLiteCommand.Parameters.AddWithValue("@103", item3.FX1);
						sQLiteCommand.Parameters.AddWithValue("@104", item3.FX2);
						sQLiteCommand.Parameters.AddWithValue("@105", item3.FX3);
						sQLiteCommand.Parameters.AddWithValue("@106", item3.FX4);
						sQLiteCommand.Parameters.AddWithValue("@107", item3.FX5);
						sQLiteCommand.Parameters.AddWithValue("@108", item3.FX6);
						sQLiteCommand.Parameters.AddWithValue("@109", item3.FX7);
						sQLiteCommand.Parameters.AddWithValue("@110", item3.FX8);
						sQLiteCommand.Parameters.AddWithValue("@111", item3.FX9);
						sQLiteCommand.Parameters.AddWithValue("@112", item3.FX10);
						sQLiteCommand.Parameters.AddWithValue("@113", item3.FX11);
						sQLiteCommand.Parameters.AddWithValue("@114", item3.FX12);
						sQLiteCommand.Parameters.AddWithValue("@115", item3.FX13);
						sQLiteCommand.Parameters.AddWithValue("@116", item3.FX14);
						sQLiteCommand.Parameters.AddWithValue("@117", item3.FX15);
						sQLiteCommand.ExecuteNonQuery();
					}
					// Dienstleistung rows from ProductVariants use the same column list,
					// placeholder names and property bindings as the Material loop above. The two
					// tables stay identical in layout only if both statements are changed
					// together.
					foreach (AdditionalArticle item4 in ProductVariants)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into Dienstleistung (";
						sQLiteCommand.CommandText += "'Revision','ID','Produktgruppe','Bezeichnung','Beschreibung','Menge','Hersteller','HerstellerKurz','Lieferant','Bestellnummer',";
						sQLiteCommand.CommandText += "'EAN','Einheit','Bauseits','LvKurz','LvLang','ZF1','ZF2','Bemerkung','Sonstiges','Schein',";
						sQLiteCommand.CommandText += "'Einheit','EP','Bereich','Positionsart',";
						sQLiteCommand.CommandText += "'Datei1Typ','Datei1Pfad','Datei2Typ','Datei2Pfad','Datei3Typ','Datei3Pfad','Datei4Typ','Datei4Pfad',";
						sQLiteCommand.CommandText += "'Funktion','Spannung','Strom','Leistung','FX1','FX2','FX3','FX4','FX5','FX6','FX7','FX8','FX9','FX10','FX11','FX12','FX13','FX14','FX15'";
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16,@17,@18,@19,@20,@21,@22,@89,@90,@91,@92,@93,@94,@95,@96,@97,@98,@99,@100,@101,@102,@103,@104,@105,@106,@107,@108,@109,@110,@111,@112,@113,@114,@115,@116,@117);";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item4.GetId());
						sQLiteCommand.Parameters.AddWithValue("@3", item4.Produktgruppe);
						sQLiteCommand.Parameters.AddWithValue("@4", item4.Bezeichnung);
						sQLiteCommand.Parameters.AddWithValue("@5", item4.Beschreibung);
						sQLiteCommand.Parameters.AddWithValue("@6", item4.Menge);
						sQLiteCommand.Parameters.AddWithValue("@7", item4.Hersteller);
						sQLiteCommand.Parameters.AddWithValue("@8", item4.HerstellerKurz);
						sQLiteCommand.Parameters.AddWithValue("@9", item4.Lieferant);
						sQLiteCommand.Parameters.AddWithValue("@10", item4.Bestellnummer);
						sQLiteCommand.Parameters.AddWithValue("@11", item4.EAN);
						sQLiteCommand.Parameters.AddWithValue("@12", item4.GetUnitName());
						// Bauseits and Schein use the same "X" or empty-string encoding as in the
						// Material rows.
						sQLiteCommand.Parameters.AddWithValue("@13", item4.Bauseits ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@14", item4.LvKurz);
						sQLiteCommand.Parameters.AddWithValue("@15", item4.LvLang);
						sQLiteCommand.Parameters.AddWithValue("@16", item4.ZF1);
						sQLiteCommand.Parameters.AddWithValue("@17", item4.ZF2);
						sQLiteCommand.Parameters.AddWithValue("@18", item4.Bemerkung);
						sQLiteCommand.Parameters.AddWithValue("@19", item4.Sonstiges);
						sQLiteCommand.Parameters.AddWithValue("@20", item4.Schein ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@21", item4.Einheit);
						sQLiteCommand.Parameters.AddWithValue("@22", item4.EP);
						sQLiteCommand.Parameters.AddWithValue("@89", item4.Bereich);
						sQLiteCommand.Parameters.AddWithValue("@90", item4.Positionsart);
						sQLiteCommand.Parameters.AddWithValue("@91", item4.GetFile1Type());
						sQLiteCommand.Parameters.AddWithValue("@92", item4.Datei1Pfad);
						sQLiteCommand.Parameters.AddWithValue("@93", item4.GetFile2Type());
						sQLiteCommand.Parameters.AddWithValue("@94", item4.Datei2Pfad);
						sQLiteCommand.Parameters.AddWithValue("@95", item4.GetFile3Type());
						sQLiteCommand.Parameters.AddWithValue("@96", item4.Datei3Pfad);
						sQLiteCommand.Parameters.AddWithValue("@97", item4.GetFile4Type());
						sQLiteCommand.Parameters.AddWithValue("@98", item4.Datei4Pfad);
						sQLiteCommand.Parameters.AddWithValue("@99", item4.Funktion);
						sQLiteCommand.Parameters.AddWithValue("@100", item4.Spannung);
						sQLiteCommand.Parameters.AddWithValue("@101", item4.Strom);
						sQLiteCommand.Parameters.AddWithValue("@102", item4.Leistung);
						sQLiteCommand.Parameters.AddWithValue("@103", item4.FX1);
						sQLiteCommand.Parameters.AddWithValue("@104", item4.FX2);
						sQLiteCommand.Parameters.AddWithValue("@105", item4.FX3);
						sQLiteCommand.Parameters.AddWithValue("@106", item4.FX4);
						sQLiteCommand.Parameters.AddWithValue("@107", item4.FX5);
						sQLiteCommand.Parameters.AddWithValue("@108", item4.FX6);
						sQLiteCommand.Parameters.AddWithValue("@109", item4.FX7);
						sQLiteCommand.Parameters.AddWithValue("@110", item4.FX8);
						sQLiteCommand.Parameters.AddWithValue("@111", item4.FX9);
						sQLiteCommand.Parameters.AddWithValue("@112", item4.FX10);
						sQLiteCommand.Parameters.AddWithValue("@113", item4.FX11);
						sQLiteCommand.Parameters.AddWithValue("@114", item4.FX12);
						sQLiteCommand.Parameters.AddWithValue("@115", item4.FX13);
						sQLiteCommand.Parameters.AddWithValue("@116", item4.FX14);
						sQLiteCommand.Parameters.AddWithValue("@117", item4.FX15);
						sQLiteCommand.ExecuteNonQuery();
					}
					// Leitung rows from cables have sixteen columns. The row's key value comes
					// from GetNumber and goes into the NR column, not into an ID column as in the
					// other tables.
					foreach (Cable item5 in cables)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into Leitung (";
						sQLiteCommand.CommandText += "'Revision','NR','Vorzeichen','Zaehler','Funktion','StartPunkt','Typ','Querschnitt','Spannung','Strom','Leistung','Laenge','Bemerkung','Sonstiges','Gruppe','Verbraucher'";
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,@13,@14,@15,@16);";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item5.GetNumber());
						sQLiteCommand.Parameters.AddWithValue("@3", item5.Vorzeichen);
						sQLiteCommand.Parameters.AddWithValue("@4", item5.Zähler);
						sQLiteCommand.Parameters.AddWithValue("@5", item5.Funktion);
						sQLiteCommand.Parameters.AddWithValue("@6", item5.StartPunkt);
						sQLiteCommand.Parameters.AddWithValue("@7", item5.Typ);
						sQLiteCommand.Parameters.AddWithValue("@8", item5.Querschnitt);
						sQLiteCommand.Parameters.AddWithValue("@9", item5.Spannung);
						sQLiteCommand.Parameters.AddWithValue("@10", item5.Strom);
						sQLiteCommand.Parameters.AddWithValue("@11", item5.Leistung);
						sQLiteCommand.Parameters.AddWithValue("@12", item5.Länge);
						sQLiteCommand.Parameters.AddWithValue("@13", item5.Bemerkung);
						sQLiteCommand.Parameters.AddWithValue("@14", item5.Sonstiges);
						sQLiteCommand.Parameters.AddWithValue("@15", item5.Gruppe);
						// Verbraucher follows the same "X" or empty-string flag encoding.
						sQLiteCommand.Parameters.AddWithValue("@16", item5.Verbraucher ? "X" : "");
						sQLiteCommand.ExecuteNonQuery();
					}
					// Linked cover sheets. Three flags are stored as "X" or an empty string, and
					// the link sort order is written from Externer_Link.
					foreach (DocumentItem item6 in FileRules)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into VerlinktesDeckblatt (";
						sQLiteCommand.CommandText += "'Revision','ID','Name','Beschreibung','Pfad','Funktion','DateinameErsetzen','DateinameAnfuegen','VerlinkungAnlegen','SortierungDesLinks'";
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10);";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item6.GetId());
						sQLiteCommand.Parameters.AddWithValue("@3", item6.Name);
						sQLiteCommand.Parameters.AddWithValue("@4", item6.Beschreibung);
						sQLiteCommand.Parameters.AddWithValue("@5", item6.Pfad);
						sQLiteCommand.Parameters.AddWithValue("@6", item6.Funktion);
						sQLiteCommand.Parameters.AddWithValue("@7", item6.DateiNameErsetzen ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@8", item6.DateiNameAnfuegen ? "X" : "");
						// The PDF11 property is what fills the VerlinkungAnlegen column. Property
						// and column names differ here, so this line is where that column is
						// traced back to the model.
						sQLiteCommand.Parameters.AddWithValue("@9", item6.PDF11 ? "X" : "");
						sQLiteCommand.Parameters.AddWithValue("@10", item6.Externer_Link);
						sQLiteCommand.ExecuteNonQuery();
					}
					// VerlinktesBlatt rows from notes: six columns, all but Beschreibung read
					// through getter methods.
					foreach (CategoryRecord item7 in notes)
					{
						sQLiteCommand.CommandText = "Insert Or Ignore into VerlinktesBlatt (";
						sQLiteCommand.CommandText += "'Revision','ID','BlattRevision','Produktgruppe','Beschreibung','Einfuegekennzeichen'";
						sQLiteCommand.CommandText += ") VALUES (@1,@2,@3,@4,@5,@6);";
						sQLiteCommand.Parameters.Clear();
						sQLiteCommand.Parameters.AddWithValue("@1", revision);
						sQLiteCommand.Parameters.AddWithValue("@2", item7.GetId());
						// GetSheetRevision fills BlattRevision, a column separate from the export
						// revision in @1; the two values are not tied together here.
						sQLiteCommand.Parameters.AddWithValue("@3", item7.GetSheetRevision());
						sQLiteCommand.Parameters.AddWithValue("@4", item7.GetProductGroup());
						sQLiteCommand.Parameters.AddWithValue("@5", item7.Beschreibung);
						sQLiteCommand.Parameters.AddWithValue("@6", item7.GetInsertMarker());
						sQLiteCommand.ExecuteNonQuery();
					}
					// Commit is the only point where the inserts from all seven loops become
					// durable in the file; an exception in any loop skips it.
					sQLiteTransaction.Commit();
				}
				// Close releases the database after a successful commit. The close after the catch
				// repeats this for the failure path, and the using declaration disposes the
				// connection when the method returns.
				sQLiteConnection.Close();
			}
			catch (Exception ex)
			{
				// The caught exception is shown, not rethrown, so execution continues to the final
				// close and the method returns normally.
				Exception ex2 = ex;
				// Xceed's MessageBox shows the stack trace as the text and the exception message
				// as the caption, with the Hand (error) icon and only an OK button. The dialog is
				// modal, so the method waits until the user closes it.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex2.StackTrace, ex2.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// This second close runs on both paths. Closing an already closed connection is
			// allowed in ADO.NET, and the empty catch keeps any exception from the close from
			// leaving the method.
			try
			{
				sQLiteConnection.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Removes every row tagged with revision from the seven tables that ExportProject writes,
		/// in one transaction, so either all seven deletes take effect or none do. A revision with
		/// no rows deletes nothing and still commits. Errors are shown and swallowed exactly as in
		/// ExportProject.
		/// </summary>
		public void DeleteProjectData(string revision)
		{
			using SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.ConnectionFormat, DatabasePath));
			// Same connection setup as ExportProject; ParseViaFramework has to be set before Open
			// reads the connection string.
			sQLiteConnection.ParseViaFramework = true;
			try
			{
				sQLiteConnection.Open();
				using SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
				using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
				{
					// @Revision is added once and stays on the command for all seven statements,
					// since only CommandText changes between them. No Clear is needed because this
					// method never adds any other parameter.
					sQLiteCommand.Parameters.AddWithValue("@Revision", revision);
					// The deletes run in the same table order as the export writes them. Each
					// statement filters only on Revision and reads no other table.
					sQLiteCommand.CommandText = "Delete from Strukturelement where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from Element where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from Material where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from Dienstleistung where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from Leitung where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from VerlinktesDeckblatt where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					sQLiteCommand.CommandText = "Delete from VerlinktesBlatt where Revision=@Revision;";
					sQLiteCommand.ExecuteNonQuery();
					// Commit applies all seven deletes together. An exception before it rolls them
					// all back when the transaction is disposed.
					sQLiteTransaction.Commit();
				}
				sQLiteConnection.Close();
			}
			catch (Exception ex)
			{
				// As in ExportProject, the exception is displayed and swallowed, so the caller
				// cannot tell a failed delete from one that found no rows.
				Exception ex2 = ex;
				Xceed.Wpf.Toolkit.MessageBox.Show(ex2.StackTrace, ex2.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Second close for the failure path; any exception from it is ignored.
			try
			{
				sQLiteConnection.Close();
			}
			catch
			{
			}
		}
	}
}
