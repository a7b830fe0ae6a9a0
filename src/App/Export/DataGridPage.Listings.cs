/*
 * Fills five grids on the page with fixed rows of text and sets each grid's ItemsSource to a new
 * list. Every non-empty cell comes from StringTable.Get, called with a numeric key. The fourth
 * grid uses ListingTopic items with five text columns. The other four grids use ListingEntry items
 * with three columns: Label, Value and Beschreibung. There is no shared state beyond the grid
 * fields. Each call to BuildListings builds every list again from scratch, so the text seen on
 * screen is whatever StringTable returns at the time of the call.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace App.Export
{
	public sealed partial class DataGridPage : Page
	{
		/// <summary>
		/// Builds and assigns the lists in a fixed order: FourthGrid, FirstGrid, SecondGrid,
		/// ThirdGrid, FifthGrid. Each collection initializer evaluates all of its StringTable.Get
		/// calls before the assignment happens. So if a lookup throws, the grid being built keeps
		/// its previous ItemsSource, grids already assigned keep their new lists, and grids later
		/// in the sequence are not touched. The method can be called again: it replaces every list
		/// and repeats every lookup, because nothing here caches results. If a grid field is still
		/// null when this runs, that assignment throws and the later grids are skipped.
		/// </summary>
		public void BuildListings()
		{
			// FourthGrid gets 17 ListingTopic rows, each filling Label, Value, Detail, Status and
			// Remark from keys. The first six rows share one key for both Status and Remark, and
			// the next two share another. From the ninth row on, Remark usually holds a key that
			// an earlier row used as its Status, so the two columns step through the same small
			// set of keys. For example, the ninth row has Status 1641630300 and Remark 1641630234,
			// the key that rows seven and eight used for Status. The last row uses one key for
			// both again.
			this.FourthGrid.ItemsSource = new List<ListingTopic>
			{
				new ListingTopic
				{
					// The same key can appear in different columns and rows. The Label key of this
					// first row, 1641628932, is used again as the Value of the fourteenth row. The
					// second row's Label, 1641629022, is used again as the fifteenth row's Value.
					// Detail key 1641628940 fills the Detail of rows ten to seventeen and also the
					// Value of the last two rows. Changing what StringTable returns for one of
					// these keys therefore changes every cell that uses it.
					Label = StringTable.Get(1641628932),
					Value = StringTable.Get(1641628988),
					Detail = StringTable.Get(1641628982),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641629022),
					Value = StringTable.Get(1641629015),
					Detail = StringTable.Get(1641628993),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641629053),
					Value = StringTable.Get(1641629046),
					Detail = StringTable.Get(1641629024),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630364),
					Value = StringTable.Get(1641630357),
					Detail = StringTable.Get(1641630351),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630395),
					Value = StringTable.Get(1641630388),
					Detail = StringTable.Get(1641630380),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630424),
					Value = StringTable.Get(1641630417),
					Detail = StringTable.Get(1641630413),
					Status = StringTable.Get(1641628962),
					Remark = StringTable.Get(1641628962)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630457),
					Value = StringTable.Get(1641630450),
					Detail = StringTable.Get(1641630446),
					Status = StringTable.Get(1641630234),
					Remark = StringTable.Get(1641630234)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641625311),
					Value = StringTable.Get(1641630231),
					Detail = StringTable.Get(1641630223),
					Status = StringTable.Get(1641630234),
					Remark = StringTable.Get(1641630234)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630267),
					Value = StringTable.Get(1641630260),
					Detail = StringTable.Get(1641630240),
					Status = StringTable.Get(1641630300),
					Remark = StringTable.Get(1641630234)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630281),
					Value = StringTable.Get(1641621515),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630300),
					Remark = StringTable.Get(1641630234)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641625253),
					Value = StringTable.Get(1641630274),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630300),
					Remark = StringTable.Get(1641630234)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630330),
					Value = StringTable.Get(1641630324),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630316),
					Remark = StringTable.Get(1641630300)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630617),
					Value = StringTable.Get(1641630611),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630316),
					Remark = StringTable.Get(1641630300)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630603),
					Value = StringTable.Get(1641628932),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630597),
					Remark = StringTable.Get(1641630316)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630642),
					Value = StringTable.Get(1641629022),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630636),
					Remark = StringTable.Get(1641630597)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630681),
					Value = StringTable.Get(1641628940),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630675),
					Remark = StringTable.Get(1641630636)
				},
				new ListingTopic
				{
					Label = StringTable.Get(1641630656),
					Value = StringTable.Get(1641628940),
					Detail = StringTable.Get(1641628940),
					Status = StringTable.Get(1641630675),
					Remark = StringTable.Get(1641630675)
				}
			};
			// FirstGrid gets 175 ListingEntry rows, and Value is string.Empty in every one of
			// them, so only Label and Beschreibung carry text. Rows with all three fields empty
			// split the list into groups. Each such blank row is followed by a row that has a
			// Label but an empty Beschreibung, and the rows after that pair a Label with a
			// Beschreibung. Identical entries, such as the two consecutive rows built from keys
			// 1641629714 and 1641629709, are separate objects and appear as separate rows. List<T>
			// does not raise change notifications, so items added to it later would not refresh
			// the grid.
			this.FirstGrid.ItemsSource = new List<ListingEntry>
			{
				new ListingEntry
				{
					// The first row has a Label and no Beschreibung, in the same way as the rows
					// that open each later group. Labels are not unique. Key 1641631422 labels two
					// rows with different Beschreibung keys, one here and one further down. Some
					// keys are shared with other grids. For example, Label 1641629649 with
					// Beschreibung 1641635778 appears here, and SecondGrid has an entry with the
					// same two keys but with 1641629649 in Value instead of Label. Any binding
					// that names Label, Value or Beschreibung by string must change together with
					// these property names.
					Label = StringTable.Get(1641630714),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630702),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630489)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630487),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630466)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630511),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630554)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630535),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630578)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629845),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629824)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629865),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629909),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629888)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629942),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629921)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629714),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629709)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629714),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629709)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629737),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629779),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629774)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629811),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629806)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630099),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630094)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630130),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630125)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630160),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630155)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630198),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630177)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629961),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629956)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630006),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641629985)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630019),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630078)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630055),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631378)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631422),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631401)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631396),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631455)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631428),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631487)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631463),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631250)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631289),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631284)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631265),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631324)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631301),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631344)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631330),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631645)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631630),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631660),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631655)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631690),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631685)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631733),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631712)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631498),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631493)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631532),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631527)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631564),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631559)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631598),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630873)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630863),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630891),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630886)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630913),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630972)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630944),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630747)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630725),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630768)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630758),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630801)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630790),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630833)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641630823),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631122)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631160),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631155)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631195),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631230),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631209)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631004),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641630999)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631024),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631019)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631048),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631043)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631075),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632414)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632434),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632429)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632468),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632463)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632481),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632284)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632258),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632317)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632345),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632340)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632327),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632370)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632664),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632659)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632691),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632686)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632721),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632716)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632757),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632542),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632521)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632561),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632556)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632596),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632591)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632624),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632619)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631890),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631885)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631927),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631906)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631978),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631973)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631753),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631748)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631796),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641631791)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629598),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631826),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631855),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632154)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632142),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632185)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632173),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632216)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632196),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632255)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632025),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632020)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632049),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632073),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632068)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632118),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632097)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641631422),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633430)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633471),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633450)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633492),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633487)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633527),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633506)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633290),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633285)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633375),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633384),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633379)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633668),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633727)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633744),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633739)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633780),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633775)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633548),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633570),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633605),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632921),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632916)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632953),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632948)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632983),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632962)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633002),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632776),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632771)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632857),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641632895),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641632874)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633161),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633156)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633243),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633238)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633278),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633256)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633047),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633026)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633068),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633092),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633151)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633123),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634462)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634486),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634497),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634556)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634531),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634334)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634306),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634365)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634343),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634386)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634425),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634420)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634708),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634702)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634728),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634723)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634775),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634754)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634794),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634789)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634562),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634621)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634599),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634642)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634686),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634665)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633948),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633943)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633971),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634044),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634039)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633820),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633815)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633852),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633830),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641633872)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633870),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641633891),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634206)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634181),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634265),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634260)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634293),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634272)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634071),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634050)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634080),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634161),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634156)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635467),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635462)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635491),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635521),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635580)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635555),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635358)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635331),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635390)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635360),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635419)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635394),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635452)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635437),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635736)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635726),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635769)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635747),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641629649),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635778)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635808),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635610)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635598),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635640)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635666),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635660)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635697),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641635691)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634944),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634989),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641634983)
				}
			};
			// SecondGrid gets 244 ListingEntry rows, the only three-column list here that fills
			// Value. Its grouping follows the same rule as FirstGrid: each fully blank row is
			// followed by a row with only a Label set, and then by rows that fill Value and
			// Beschreibung. Most Labels come from a small set of keys that repeat many times, such
			// as 1641628609, 1641628473 and 1641628657. In practice Value and Beschreibung are
			// what tell rows apart. Runs of rows near the end leave Label empty and fill only
			// Value and Beschreibung.
			this.SecondGrid.ItemsSource = new List<ListingEntry>
			{
				new ListingEntry
				{
					// This first row leaves Label empty. The same Value and Beschreibung keys,
					// 1641635027 and 1641635021, appear again later in a row labelled 1641628657.
					// Key pairs can also recur under different Labels: Value 1641636839 with
					// Beschreibung 1641636625 occurs once under Label 1641636785 and once under
					// 1641628473. One row uses key 1641635961 for both Value and Beschreibung, so
					// the two columns of that row show the same lookup. Several Value keys, such
					// as 1641635598, are Label keys in FirstGrid.
					Label = string.Empty,
					Value = StringTable.Get(1641635027),
					Beschreibung = StringTable.Get(1641635021)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641634840),
					Beschreibung = StringTable.Get(1641634834)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641634857),
					Beschreibung = StringTable.Get(1641634851)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641634903),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641634916),
					Beschreibung = StringTable.Get(1641635230)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641635206),
					Beschreibung = StringTable.Get(1641635248)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641635237),
					Beschreibung = StringTable.Get(1641635295)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641635278),
					Beschreibung = StringTable.Get(1641635320)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641635318),
					Beschreibung = StringTable.Get(1641635296)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = StringTable.Get(1641635088),
					Beschreibung = StringTable.Get(1641635082)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = StringTable.Get(1641635076),
					Beschreibung = StringTable.Get(1641635134)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641635112),
					Beschreibung = StringTable.Get(1641635106)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641635155),
					Beschreibung = StringTable.Get(1641635149)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641635199),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641635175),
					Beschreibung = StringTable.Get(1641629774)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636497),
					Beschreibung = StringTable.Get(1641636491)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641636512),
					Beschreibung = StringTable.Get(1641636570)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641636557),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641635027),
					Beschreibung = StringTable.Get(1641635021)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636590),
					Beschreibung = StringTable.Get(1641636376)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636361),
					Beschreibung = StringTable.Get(1641630873)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641636355),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636437),
					Beschreibung = StringTable.Get(1641636431)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641613101),
					Value = StringTable.Get(1641636470),
					Beschreibung = StringTable.Get(1641636448)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636753),
					Beschreibung = StringTable.Get(1641636747)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641636785),
					Value = StringTable.Get(1641636779),
					Beschreibung = StringTable.Get(1641636773)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641636785),
					Value = StringTable.Get(1641636805),
					Beschreibung = StringTable.Get(1641636863)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641636785),
					Value = StringTable.Get(1641636839),
					Beschreibung = StringTable.Get(1641636625)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636666),
					Beschreibung = StringTable.Get(1641636660)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636701),
					Beschreibung = StringTable.Get(1641630999)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641613101),
					Value = StringTable.Get(1641636695),
					Beschreibung = StringTable.Get(1641636673)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636712),
					Beschreibung = StringTable.Get(1641636706)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641635980),
					Beschreibung = StringTable.Get(1641635974)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636000),
					Beschreibung = StringTable.Get(1641636058)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636035),
					Beschreibung = StringTable.Get(1641636093)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641635864),
					Beschreibung = StringTable.Get(1641635858)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641635899),
					Beschreibung = StringTable.Get(1641635893)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641613101),
					Value = StringTable.Get(1641635931),
					Beschreibung = StringTable.Get(1641635925)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641635961),
					Beschreibung = StringTable.Get(1641635961)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641613101),
					Value = StringTable.Get(1641635955),
					Beschreibung = StringTable.Get(1641635949)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636254),
					Beschreibung = StringTable.Get(1641636232)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636285),
					Beschreibung = StringTable.Get(1641636279)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636259),
					Beschreibung = StringTable.Get(1641636317)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636291),
					Beschreibung = StringTable.Get(1641636349)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628641),
					Value = StringTable.Get(1641636324),
					Beschreibung = StringTable.Get(1641636126)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636110),
					Beschreibung = StringTable.Get(1641636152)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636187),
					Beschreibung = StringTable.Get(1641636181)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636222),
					Beschreibung = StringTable.Get(1641636200)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641637521),
					Beschreibung = StringTable.Get(1641637515)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641637555),
					Beschreibung = StringTable.Get(1641637549)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641637590),
					Beschreibung = StringTable.Get(1641637568)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641637623),
					Beschreibung = StringTable.Get(1641637601)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641636839),
					Beschreibung = StringTable.Get(1641636625)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641637387),
					Beschreibung = StringTable.Get(1641637381)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = StringTable.Get(1641637410),
					Beschreibung = StringTable.Get(1641637468)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = StringTable.Get(1641637443),
					Beschreibung = StringTable.Get(1641637501)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = StringTable.Get(1641637475),
					Beschreibung = StringTable.Get(1641637789)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641637760),
					Beschreibung = StringTable.Get(1641637818)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641637796),
					Beschreibung = StringTable.Get(1641637854)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641637825),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641637864),
					Beschreibung = StringTable.Get(1641637858)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641637643),
					Beschreibung = StringTable.Get(1641637637)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641637673),
					Beschreibung = StringTable.Get(1641631791)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641637667),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641637711),
					Beschreibung = StringTable.Get(1641637753)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641637022),
					Beschreibung = StringTable.Get(1641633430)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641637000),
					Beschreibung = StringTable.Get(1641632255)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641636994),
					Beschreibung = StringTable.Get(1641637052)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641637025),
					Beschreibung = StringTable.Get(1641637083)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641637059),
					Beschreibung = StringTable.Get(1641637117)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641637093),
					Beschreibung = StringTable.Get(1641636895)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628649),
					Value = StringTable.Get(1641636870),
					Beschreibung = StringTable.Get(1641636912)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = StringTable.Get(1641636903),
					Beschreibung = StringTable.Get(1641633775)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641636945),
					Beschreibung = StringTable.Get(1641636939)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628481),
					Value = StringTable.Get(1641636960),
					Beschreibung = StringTable.Get(1641632185)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628665),
					Value = StringTable.Get(1641637274),
					Beschreibung = StringTable.Get(1641637268)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641637282),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641637353),
					Beschreibung = StringTable.Get(1641637347)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641637132),
					Beschreibung = StringTable.Get(1641634386)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641637126),
					Beschreibung = StringTable.Get(1641637168)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641637156),
					Beschreibung = StringTable.Get(1641637214)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641637184),
					Beschreibung = StringTable.Get(1641637242)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641637219),
					Beschreibung = StringTable.Get(1641638557)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641638590),
					Beschreibung = StringTable.Get(1641638568)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638610),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628649),
					Value = StringTable.Get(1641638650),
					Beschreibung = StringTable.Get(1641638644)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628649),
					Value = StringTable.Get(1641638427),
					Beschreibung = StringTable.Get(1641638421)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628649),
					Value = StringTable.Get(1641638456),
					Beschreibung = StringTable.Get(1641638450)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638439),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641638523),
					Beschreibung = StringTable.Get(1641638517)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641638503),
					Beschreibung = StringTable.Get(1641638801)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641638786),
					Beschreibung = StringTable.Get(1641638844)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638868),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638887),
					Beschreibung = StringTable.Get(1641638673)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638659),
					Beschreibung = StringTable.Get(1641638717)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641638694),
					Beschreibung = StringTable.Get(1641635610)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638736),
					Beschreibung = StringTable.Get(1641638730)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638772),
					Beschreibung = StringTable.Get(1641638766)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638033),
					Beschreibung = StringTable.Get(1641638027)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638076),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641638104),
					Beschreibung = StringTable.Get(1641638098)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641638136),
					Beschreibung = StringTable.Get(1641638130)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641637911),
					Beschreibung = StringTable.Get(1641637889)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641637930),
					Beschreibung = StringTable.Get(1641637924)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628425),
					Value = StringTable.Get(1641637957),
					Beschreibung = StringTable.Get(1641638015)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641629649),
					Beschreibung = StringTable.Get(1641635778)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641635598),
					Beschreibung = StringTable.Get(1641637986)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638330),
					Beschreibung = StringTable.Get(1641638324)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638305),
					Beschreibung = StringTable.Get(1641638363)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638349),
					Beschreibung = StringTable.Get(1641638343)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638388),
					Beschreibung = StringTable.Get(1641638382)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638171),
					Beschreibung = StringTable.Get(1641638165)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641638148),
					Beschreibung = StringTable.Get(1641638206)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638188),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638223),
					Beschreibung = StringTable.Get(1641638265)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638255),
					Beschreibung = StringTable.Get(1641639577)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639552),
					Beschreibung = StringTable.Get(1641639610)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639584),
					Beschreibung = StringTable.Get(1641639642)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641639619),
					Beschreibung = StringTable.Get(1641639677)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639654),
					Beschreibung = StringTable.Get(1641639440)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639482),
					Beschreibung = StringTable.Get(1641639476)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639513),
					Beschreibung = StringTable.Get(1641639507)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641639548),
					Beschreibung = StringTable.Get(1641639542)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641639819),
					Beschreibung = StringTable.Get(1641639813)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639896),
					Beschreibung = StringTable.Get(1641639890)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639927),
					Beschreibung = StringTable.Get(1641639905)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641639690),
					Beschreibung = StringTable.Get(1641639684)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639722),
					Beschreibung = StringTable.Get(1641639716)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639745),
					Beschreibung = StringTable.Get(1641639803)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639069),
					Beschreibung = StringTable.Get(1641639063)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641639072),
					Value = StringTable.Get(1641639130),
					Beschreibung = StringTable.Get(1641639124)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639109),
					Beschreibung = StringTable.Get(1641639167)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638939),
					Beschreibung = StringTable.Get(1641638933)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638962),
					Beschreibung = StringTable.Get(1641638956)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641638995),
					Beschreibung = StringTable.Get(1641638989)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639029),
					Beschreibung = StringTable.Get(1641639023)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641639318),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639348),
					Beschreibung = StringTable.Get(1641639342)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639376),
					Beschreibung = StringTable.Get(1641639370)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639423),
					Beschreibung = StringTable.Get(1641639401)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639198),
					Beschreibung = StringTable.Get(1641639176)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641639219),
					Beschreibung = StringTable.Get(1641639213)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639248),
					Beschreibung = StringTable.Get(1641639242)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639294),
					Beschreibung = StringTable.Get(1641639272)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640600),
					Beschreibung = StringTable.Get(1641640594)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641640619),
					Beschreibung = StringTable.Get(1641640613)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640645),
					Beschreibung = StringTable.Get(1641640703)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641640673),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640454),
					Beschreibung = StringTable.Get(1641640496)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640481),
					Beschreibung = StringTable.Get(1641640539)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640517),
					Beschreibung = StringTable.Get(1641640575)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640551),
					Beschreibung = StringTable.Get(1641640849)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640891),
					Beschreibung = StringTable.Get(1641640885)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641640927),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640959),
					Beschreibung = StringTable.Get(1641640937)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640725),
					Beschreibung = StringTable.Get(1641640719)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640746),
					Beschreibung = StringTable.Get(1641640740)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641640770),
					Beschreibung = StringTable.Get(1641640828)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640807),
					Beschreibung = StringTable.Get(1641640081)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640112),
					Beschreibung = StringTable.Get(1641640106)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640148),
					Beschreibung = StringTable.Get(1641640142)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640170),
					Beschreibung = StringTable.Get(1641640164)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639936),
					Beschreibung = StringTable.Get(1641639994)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641639974),
					Beschreibung = StringTable.Get(1641640016)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640059),
					Beschreibung = StringTable.Get(1641640053)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640339),
					Beschreibung = StringTable.Get(1641640333)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640364),
					Beschreibung = StringTable.Get(1641640358)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640384),
					Beschreibung = StringTable.Get(1641640442)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640422),
					Beschreibung = StringTable.Get(1641640208)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641640252),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641640264),
					Beschreibung = StringTable.Get(1641640258)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641640310),
					Beschreibung = StringTable.Get(1641640288)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641616),
					Beschreibung = StringTable.Get(1641641610)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641650),
					Beschreibung = StringTable.Get(1641641644)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641684),
					Beschreibung = StringTable.Get(1641641678)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641713),
					Beschreibung = StringTable.Get(1641641707)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641490),
					Beschreibung = StringTable.Get(1641641484)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628537),
					Value = StringTable.Get(1641641524),
					Beschreibung = StringTable.Get(1641641518)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641641553),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641579),
					Beschreibung = StringTable.Get(1641641573)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641870),
					Beschreibung = StringTable.Get(1641641912)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641890),
					Beschreibung = StringTable.Get(1641641948)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641924),
					Beschreibung = StringTable.Get(1641641982)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641957),
					Beschreibung = StringTable.Get(1641641759)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641785),
					Beschreibung = StringTable.Get(1641641779)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = StringTable.Get(1641641823),
					Beschreibung = StringTable.Get(1641641801)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641641846),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641111),
					Beschreibung = StringTable.Get(1641641089)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641142),
					Beschreibung = StringTable.Get(1641641120)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641155),
					Beschreibung = StringTable.Get(1641641213)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641640978),
					Beschreibung = StringTable.Get(1641640972)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641641007),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641028),
					Beschreibung = StringTable.Get(1641641086)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641368),
					Beschreibung = StringTable.Get(1641641362)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641407),
					Beschreibung = StringTable.Get(1641641385)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641429),
					Beschreibung = StringTable.Get(1641641423)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641453),
					Beschreibung = StringTable.Get(1641641447)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641275),
					Beschreibung = StringTable.Get(1641641269)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641641289),
					Beschreibung = StringTable.Get(1641641283)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628609),
					Value = StringTable.Get(1641642649),
					Beschreibung = StringTable.Get(1641642643)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642685),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641642706),
					Beschreibung = StringTable.Get(1641642700)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641642731),
					Beschreibung = StringTable.Get(1641642725)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641642500),
					Beschreibung = StringTable.Get(1641642558)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628473),
					Value = StringTable.Get(1641642578),
					Beschreibung = StringTable.Get(1641642572)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642600),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642897),
					Beschreibung = StringTable.Get(1641642891)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642922),
					Beschreibung = StringTable.Get(1641642916)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642946),
					Beschreibung = StringTable.Get(1641643004)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642978),
					Beschreibung = StringTable.Get(1641642780)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642758),
					Beschreibung = StringTable.Get(1641642800)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642843),
					Beschreibung = StringTable.Get(1641642837)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642864),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642138),
					Beschreibung = StringTable.Get(1641642132)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642162),
					Beschreibung = StringTable.Get(1641642156)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642184),
					Beschreibung = StringTable.Get(1641642178)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642227),
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642012),
					Beschreibung = StringTable.Get(1641642006)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641642027),
					Beschreibung = StringTable.Get(1641642021)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = StringTable.Get(1641642100),
					Beschreibung = StringTable.Get(1641642094)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = StringTable.Get(1641642383),
					Beschreibung = StringTable.Get(1641642425)
				}
			};
			// ThirdGrid gets 70 ListingEntry rows. There are no blank separator rows, every row
			// sets both Label and Beschreibung, and Value is always string.Empty. As a result, it
			// shows as one unbroken list with no grouping, unlike FirstGrid and SecondGrid. A few
			// Label keys here are the same as Value keys in SecondGrid, for example 1641640454 and
			// 1641638349. Some Beschreibung keys are shared too, such as 1641638098. Each Get call
			// is made separately for every occurrence of a key, because nothing is reused between
			// rows or grids.
			this.ThirdGrid.ItemsSource = new List<ListingEntry>
			{
				new ListingEntry
				{
					// Each row builds a new ListingEntry, and the list's order is the display
					// order unless sorting is applied to the grid. Inserting a row here shifts
					// every row after it. Because this list has no separators, there is no group
					// heading to keep in step with a new row. Any new row should still set all
					// three properties, using string.Empty where a cell stays blank, as every row
					// here does.
					Label = StringTable.Get(1641627790),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642415)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642449),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641638098)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642442),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642435)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642472),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642466)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642251),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642244)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642282),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642275)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642313),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641642307)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641642339),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643677)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641640454),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643651)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643688),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643681)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643727),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643768)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643549),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643542)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643578),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643572)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643602),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643596)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643647),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643624)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643623),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643920)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643910),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643967)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643938),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643995)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643979),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643973)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644001),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643803)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643791),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643833)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643823),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643865)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643853),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643847)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643883),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643876)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643146),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643140)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643177),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643171)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643219),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643213)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643260),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643254)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643035),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643029)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643015),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643057)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643043),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643100)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643082),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643075)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643122),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643116)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643421),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643414)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614491),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643446)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643481),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643474)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643513),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643507)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643293),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643287)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643312),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643305)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643355),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643349)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641643387),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641643381)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644698),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644691)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644678),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644735)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644706),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644764)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644748),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644741)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644787),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644781)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644565),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644558)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644592),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644586)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644583),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644625)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644663),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644640)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644959),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644937)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641638349),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644989)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645016),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645010)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645049),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645043)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644825),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644819)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644859),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644853)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644891),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644885)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644912),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644906)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644191),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644169)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644220),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644214)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644255),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644233)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644273),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644266)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644062),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644055)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644094),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644072)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644104),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644097)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644158),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644151)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644442),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644435)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644417),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644474)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644448),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644505)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644492),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644485)
				}
			};
			// FifthGrid gets 23 ListingEntry rows, with Value left as string.Empty throughout.
			// Three fully blank rows split it into four groups of seven, seven, four and two rows.
			// Unlike FirstGrid and SecondGrid, the row after each blank one keeps a Beschreibung,
			// so no group here begins with a Label-only row. Several Labels in the later groups
			// reuse keys that SecondGrid uses as Labels, such as 1641628505, 1641628657,
			// 1641614433 and 1641628489. As the last assignment in the method, this grid is
			// skipped whenever an earlier lookup throws.
			this.FifthGrid.ItemsSource = new List<ListingEntry>
			{
				new ListingEntry
				{
					// The first group's Labels and descriptions all use keys that appear nowhere
					// else in this method. Only its last row, with Beschreibung key 1641621533,
					// sits outside the numeric range of its neighbours. The list ends with a row
					// that has no trailing blank entry after it. A blank row is therefore a
					// divider between groups and not a terminator, and appending a new group means
					// adding a blank row before it.
					Label = StringTable.Get(1641644532),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644513)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644305),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644302)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644349),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644330)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644381),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644362)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641644409),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641644406)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645725),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645706)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645754),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641621533)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628505),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645736)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628497),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645788)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628657),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645769)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614433),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645810)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645595),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645576)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645573),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645618)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641645615),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645663)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641624184),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645692)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641624516),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645676)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641614540),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645981)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628489),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645967)
				},
				new ListingEntry
				{
					Label = string.Empty,
					Value = string.Empty,
					Beschreibung = string.Empty
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641646000),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641645994)
				},
				new ListingEntry
				{
					Label = StringTable.Get(1641628441),
					Value = string.Empty,
					Beschreibung = StringTable.Get(1641646042)
				}
			};
		}
	}
}
