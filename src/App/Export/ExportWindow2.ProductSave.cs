/*
 * Writes one product to a SQLite database as a single transaction: a row for the article, then one
 * row for each data point, each additional article and each cable. SaveProductData opens a
 * connection to the file named by the window's databasePath field. It reuses one SQLiteCommand for
 * every statement, swapping its command text and parameters between rows. Every SQL text and
 * parameter name comes from StringTable.sj, so the code here only binds values under those names.
 * Failures inside the save are shown in a message box instead of being thrown, and the transaction
 * is then left uncommitted.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Windows;
using MahApps.Metro.Controls;
using System.Windows.Markup;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {



		/// <summary>
		/// Saves the article and its related lists in one transaction. All four arguments must be
		/// non-null: a null article or list throws when first used, that exception is handled by
		/// the catch below, the user sees a message box and nothing is committed. Empty lists are
		/// fine because their loops simply do not run, so with all three lists empty only the
		/// article row is written. Rows are written in the order article, data points, additional
		/// articles, cables, which differs from the order of the parameters.
		/// </summary>
		public void SaveProductData(Article article, List<Cable> cables, List<DataPoint> dataPoints, List<AdditionalArticle> additionalArticles)
		{
			// The connection string is built by inserting databasePath into a format string from
			// the string table. This line sits outside every try, so an exception from the
			// constructor reaches the caller rather than the message box.
			SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath));
			try
			{
				// Must be set before Open, because it decides how the connection string is parsed
				// when the connection opens: with this flag the framework's connection-string
				// parser is used instead of the library's own.
				sQLiteConnection.ParseViaFramework = true;
				try
				{
					// From here to the catch, any exception, including one thrown by Open itself,
					// is handled by the message box below instead of propagating to the caller.
					sQLiteConnection.Open();
					// One command serves every statement in this method. In SQLite a transaction
					// belongs to the whole connection, so statements run through this command fall
					// inside the transaction begun next even though the command's Transaction
					// property is never set.
					SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
					try
					{
						// Every row below is written inside this transaction. If any statement
						// throws, Commit is never reached, and disposing the uncommitted
						// transaction in the finally rolls back the rows written so far. A product
						// is therefore stored either completely or not at all.
						SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction();
						try
						{
							// The statement text is joined from two string-table entries. The
							// additional-article statement appends the same second entry, so the
							// two statements share their tail and differ only in the first part.
							string text = StringTable.sj(1641617443);
							text += StringTable.sj(1641619144);
							sQLiteCommand.CommandText = text;
							// The article's ID is bound twice, under two different parameter
							// names. The data point, additional article and cable statements
							// repeat this pattern, each binding its own identifier under the same
							// two names.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), article.GetID());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), article.GetID());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619266), article.Produktgruppe);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619319), article.Bezeichnung);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618586), article.Beschreibung);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618574), article.Menge);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618619), article.Hersteller);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618605), article.HerstellerKurz);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618643), article.Lieferant);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618628), article.Bestellnummer);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618665), article.EAN);
							// Here the value comes from GetDatenblatt, while the
							// additional-article statement binds GetNummer under this same
							// parameter name.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618660), article.GetDatenblatt());
							// The boolean is not bound directly: true becomes one string-table
							// entry and false another. The same pair of entries encodes Schein for
							// additional articles and Verbraucher for cables.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618454), article.Bauseits ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618477), article.LvKurz);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618523), article.LvLang);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618505), article.ZF1);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618500), article.ZF2);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), article.Bemerkung);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), article.Sonstiges);
							// For the article this parameter always receives the boolean false.
							// Additional articles bind one of the two strings from the Bauseits
							// pair under this name, chosen by Schein.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618559), false);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618541), article.Einheit);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618844), article.EP);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618838), article.Bereich);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618821), article.Positionsart);
							// The four file slots are bound as pairs: a value from
							// GetDatei1Funktion to GetDatei4Funktion, each followed by the
							// matching DateiNPfad. Additional articles fill the same parameter
							// names from GetDatei1URL to GetDatei4URL.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618857), article.GetDatei1Funktion());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618911), article.Datei1Pfad);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618881), article.GetDatei2Funktion());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618935), article.Datei2Pfad);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618713), article.GetDatei3Funktion());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618703), article.Datei3Pfad);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618737), article.GetDatei4Funktion());
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618727), article.Datei4Pfad);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), article.Funktion);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), article.Spannung);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), article.Strom);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), article.Leistung);
							// FX1 to FX15 are bound under fifteen names that the
							// additional-article statement reuses unchanged.
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618790), article.FX1);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620113), article.FX2);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620108), article.FX3);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620103), article.FX4);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620146), article.FX5);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620141), article.FX6);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620184), article.FX7);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620179), article.FX8);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620174), article.FX9);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620217), article.FX10);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620213), article.FX11);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620193), article.FX12);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619997), article.FX13);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619977), article.FX14);
							sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619973), article.FX15);
							// Runs the article statement. Its 51 parameters stay on the command
							// until the first loop iteration clears them.
							sQLiteCommand.ExecuteNonQuery();
							// Each data point becomes one statement execution. With three data
							// points, two additional articles and no cables, the transaction holds
							// 1 + 3 + 2 + 0 = 6 executions before Commit.
							foreach (DataPoint dataPoint in dataPoints)
							{
								// Clearing is required because AddWithValue appends. Without it,
								// each iteration would stack another full set of parameters onto
								// those left from the previous row.
								sQLiteCommand.Parameters.Clear();
								// On the first pass this replaces the article text still on the
								// command; later passes assign the same value again.
								text = StringTable.sj(1641616368);
								text += StringTable.sj(1641615831);
								sQLiteCommand.CommandText = text;
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), dataPoint.GetID());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), dataPoint.GetID());
								// Besides its own ID, each data point binds the value returned by
								// GetZugehoerigeId.
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617283), dataPoint.GetZugehoerigeId());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617333), dataPoint.Art);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617312), dataPoint.Kommunikation);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), dataPoint.Funktion);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617349), dataPoint.FunktionKurz);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617385), dataPoint.Signal);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615957), dataPoint.Vorzeichen);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615943), dataPoint.Zähler);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617383), dataPoint.Typ);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), dataPoint.Bemerkung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), dataPoint.Sonstiges);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617204), dataPoint.Funktion_Funktionsliste);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617184), dataPoint.Zusatzfeld);
								// The remaining 80 parameters of this statement, up to the
								// ExecuteNonQuery below, are all bound to string.Empty. Every data
								// point row therefore gets an empty string in each of them,
								// whatever the DataPoint holds. Together with the 15 values above,
								// each data point binds 95 parameters.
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
								// Runs once per data point inside the transaction. A failure here
								// skips all later rows and leaves the transaction uncommitted.
								sQLiteCommand.ExecuteNonQuery();
							}
							// Additional articles use the same 51 parameter names as the article,
							// with four differences in what is bound. The identifier comes from
							// GetGUID, the GetDatenblatt slot gets GetNummer, the slot that is
							// false for the article gets the Schein string, and the file slots get
							// URLs.
							foreach (AdditionalArticle additionalArticle in additionalArticles)
							{
								sQLiteCommand.Parameters.Clear();
								// Only the first string-table entry differs from the article
								// statement; the appended second entry is the same one.
								text = StringTable.sj(1641620017);
								text += StringTable.sj(1641619144);
								sQLiteCommand.CommandText = text;
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), additionalArticle.GetGUID());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), additionalArticle.GetGUID());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619266), additionalArticle.Produktgruppe);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619319), additionalArticle.Bezeichnung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618586), additionalArticle.Beschreibung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618574), additionalArticle.Menge);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618619), additionalArticle.Hersteller);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618605), additionalArticle.HerstellerKurz);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618643), additionalArticle.Lieferant);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618628), additionalArticle.Bestellnummer);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618665), additionalArticle.EAN);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618660), additionalArticle.GetNummer());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618454), additionalArticle.Bauseits ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618477), additionalArticle.LvKurz);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618523), additionalArticle.LvLang);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618505), additionalArticle.ZF1);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618500), additionalArticle.ZF2);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), additionalArticle.Bemerkung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), additionalArticle.Sonstiges);
								// The article statement binds false under this name; here one of
								// the two Bauseits strings is bound instead, picked by Schein.
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618559), additionalArticle.Schein ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618541), additionalArticle.Einheit);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618844), additionalArticle.EP);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618838), additionalArticle.Bereich);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618821), additionalArticle.Positionsart);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618857), additionalArticle.GetDatei1URL());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618911), additionalArticle.Datei1Pfad);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618881), additionalArticle.GetDatei2URL());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618935), additionalArticle.Datei2Pfad);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618713), additionalArticle.GetDatei3URL());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618703), additionalArticle.Datei3Pfad);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618737), additionalArticle.GetDatei4URL());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618727), additionalArticle.Datei4Pfad);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), additionalArticle.Funktion);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), additionalArticle.Spannung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), additionalArticle.Strom);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), additionalArticle.Leistung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618790), additionalArticle.FX1);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620113), additionalArticle.FX2);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620108), additionalArticle.FX3);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620103), additionalArticle.FX4);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620146), additionalArticle.FX5);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620141), additionalArticle.FX6);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620184), additionalArticle.FX7);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620179), additionalArticle.FX8);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620174), additionalArticle.FX9);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620217), additionalArticle.FX10);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620213), additionalArticle.FX11);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641620193), additionalArticle.FX12);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619997), additionalArticle.FX13);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619977), additionalArticle.FX14);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619973), additionalArticle.FX15);
								sQLiteCommand.ExecuteNonQuery();
							}
							// Cables are written last, each with 16 parameters. Several names are
							// shared with the other statements, such as those used for Funktion,
							// Spannung, Strom, Leistung, Bemerkung and Sonstiges.
							foreach (Cable cable in cables)
							{
								sQLiteCommand.Parameters.Clear();
								// This statement uses a pair of string-table entries different
								// from those of the article and data point statements.
								text = StringTable.sj(1641619672);
								text += StringTable.sj(1641619553);
								sQLiteCommand.CommandText = text;
								// The cable identifier comes from GetNR and is bound twice, as for
								// the other rows.
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), cable.GetNR());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), cable.GetNR());
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615957), cable.Vorzeichen);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615943), cable.Zähler);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), cable.Funktion);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619761), cable.StartPunkt);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617383), cable.Typ);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619747), cable.Querschnitt);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618761), cable.Spannung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618809), cable.Strom);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618806), cable.Leistung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619798), cable.Länge);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), cable.Bemerkung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), cable.Sonstiges);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619779), cable.Gruppe);
								// Verbraucher is stored through the same true/false string pair as
								// Bauseits.
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641619825), cable.Verbraucher ? StringTable.sj(1641618482) : StringTable.sj(1641618438));
								sQLiteCommand.ExecuteNonQuery();
							}
							// Reached only when every statement above has succeeded. After Commit,
							// the Dispose in the finally has nothing left to roll back.
							sQLiteTransaction.Commit();
						}
						finally
						{
							((IDisposable)sQLiteTransaction)?.Dispose();
						}
					}
					finally
					{
						((IDisposable)sQLiteCommand).Dispose();
					}
					// Closes the connection on the success path; the same Close is issued again
					// after the catch.
					sQLiteConnection.Close();
				}
				catch (Exception ex)
				{
					// Shows the exception's stack trace as the message text and its message as the
					// caption. The method then returns normally, so a caller cannot tell from the
					// call alone whether the save succeeded.
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				// This Close runs on both the success and the failure path, so the connection is
				// closed even after an exception in the block above. Any exception it throws is
				// discarded, and the finally then disposes the connection.
				try
				{
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				((IDisposable)sQLiteConnection).Dispose();
			}
		}
	}
}
