/*
 * Wires the catalog page's buttons to their click handlers and declares the row types its grids
 * hold. ConnectControls makes 82 subscriptions: reload and reset, an add and a remove handler for
 * each of 37 name grids, one pair for the product group grid, one pair for the description grid,
 * and export and import. ProductGroupRecord, GridRow and DescriptionRow are plain string holders
 * whose properties stay null until they are set.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
    public sealed partial class CatalogPage : Page
    {
        /// <summary>
        /// Attaches each button's Click with +=, so every button field must already hold its
        /// control when this runs. An unset field throws NullReferenceException at that line, and
        /// the subscriptions after it are skipped. Calling this a second time attaches every
        /// handler again, so one click would then run its handler twice. Nothing here unsubscribes,
        /// so the handlers stay attached as long as the buttons exist.
        /// </summary>
        private void ConnectControls()
        {
            // Reload and reset are on the first two buttons and are the only handlers outside the
            // add/remove pairs and the export and import buttons.
            ActionButton01.Click += OnReloadClick;
            ActionButton02.Click += OnResetClick;
            // Add and remove handlers come in pairs, one pair per numbered name grid from 01 to
            // 37. Up to button 67, the add handler is on the odd-numbered button and the remove
            // handler is on the even one after it, e.g. grid 01 uses 03 and 04.
            ActionButton03.Click += AddNameRow01;
            ActionButton04.Click += RemoveNameRow01;
            ActionButton05.Click += AddNameRow02;
            ActionButton06.Click += RemoveNameRow02;
            ActionButton07.Click += AddNameRow03;
            ActionButton08.Click += RemoveNameRow03;
            ActionButton09.Click += AddNameRow04;
            ActionButton10.Click += RemoveNameRow04;
            ActionButton11.Click += AddNameRow05;
            ActionButton12.Click += RemoveNameRow05;
            ActionButton13.Click += AddNameRow06;
            ActionButton14.Click += RemoveNameRow06;
            ActionButton15.Click += AddNameRow07;
            ActionButton16.Click += RemoveNameRow07;
            ActionButton17.Click += AddNameRow08;
            ActionButton18.Click += RemoveNameRow08;
            ActionButton19.Click += AddNameRow09;
            ActionButton20.Click += RemoveNameRow09;
            ActionButton21.Click += AddNameRow10;
            ActionButton22.Click += RemoveNameRow10;
            ActionButton23.Click += AddNameRow11;
            ActionButton24.Click += RemoveNameRow11;
            ActionButton25.Click += AddNameRow12;
            ActionButton26.Click += RemoveNameRow12;
            ActionButton27.Click += AddNameRow13;
            ActionButton28.Click += RemoveNameRow13;
            ActionButton29.Click += AddNameRow14;
            ActionButton30.Click += RemoveNameRow14;
            ActionButton31.Click += AddNameRow15;
            ActionButton32.Click += RemoveNameRow15;
            // The product group pair sits between name grids 15 and 16 in the button numbering, so
            // it shifts every later grid by two. Before it, name grid n uses buttons 2n+1 and
            // 2n+2; from here on it uses 2n+3 and 2n+4, e.g. grid 16 uses 35 and 36 and grid 31
            // uses 65 and 66.
            ActionButton33.Click += AddProductGroupRow;
            ActionButton34.Click += RemoveProductGroupRow;
            ActionButton35.Click += AddNameRow16;
            ActionButton36.Click += RemoveNameRow16;
            ActionButton37.Click += AddNameRow17;
            ActionButton38.Click += RemoveNameRow17;
            ActionButton39.Click += AddNameRow18;
            ActionButton40.Click += RemoveNameRow18;
            ActionButton41.Click += AddNameRow19;
            ActionButton42.Click += RemoveNameRow19;
            ActionButton43.Click += AddNameRow20;
            ActionButton44.Click += RemoveNameRow20;
            ActionButton45.Click += AddNameRow21;
            ActionButton46.Click += RemoveNameRow21;
            ActionButton47.Click += AddNameRow22;
            ActionButton48.Click += RemoveNameRow22;
            ActionButton49.Click += AddNameRow23;
            ActionButton50.Click += RemoveNameRow23;
            ActionButton51.Click += AddNameRow24;
            ActionButton52.Click += RemoveNameRow24;
            ActionButton53.Click += AddNameRow25;
            ActionButton54.Click += RemoveNameRow25;
            ActionButton55.Click += AddNameRow26;
            ActionButton56.Click += RemoveNameRow26;
            ActionButton57.Click += AddNameRow27;
            ActionButton58.Click += RemoveNameRow27;
            ActionButton59.Click += AddNameRow28;
            ActionButton60.Click += RemoveNameRow28;
            ActionButton61.Click += AddNameRow29;
            ActionButton62.Click += RemoveNameRow29;
            ActionButton63.Click += AddNameRow30;
            ActionButton64.Click += RemoveNameRow30;
            ActionButton65.Click += AddNameRow31;
            ActionButton66.Click += RemoveNameRow31;
            ActionButton67.Click += AddNameRow32;
            // From here the button numbers jump. Grid 32's remove handler is on button 100, and
            // later pairs use two consecutive numbers with one number skipped between pairs
            // (102/103, 105/106, through 117/118). That means the button for a grid can't be
            // computed from its number and has to be read from this list.
            ActionButton100.Click += RemoveNameRow32;
            ActionButton102.Click += AddNameRow33;
            ActionButton103.Click += RemoveNameRow33;
            ActionButton105.Click += AddNameRow34;
            ActionButton106.Click += RemoveNameRow34;
            ActionButton108.Click += AddNameRow35;
            ActionButton109.Click += RemoveNameRow35;
            ActionButton111.Click += AddNameRow36;
            ActionButton112.Click += RemoveNameRow36;
            ActionButton114.Click += AddNameRow37;
            ActionButton115.Click += RemoveNameRow37;
            ActionButton117.Click += AddDescriptionRow;
            ActionButton118.Click += RemoveDescriptionRow;
            // Export and import are the last two subscriptions; by this point every grid's add and
            // remove handler is already attached.
            ActionButton119.Click += OnExportClick;
            ActionButton120.Click += OnImportClick;
        }

        /// <summary>
        /// Holds one product group row: Produktgruppe plus fifteen numbered string fields,
        /// ExtraField1 to ExtraField15, all null on a new instance until assigned.
        /// </summary>
        public sealed class ProductGroupRecord
        {
            public string Produktgruppe { get; set; }
            public string ExtraField1 { get; set; }
            public string ExtraField2 { get; set; }
            public string ExtraField3 { get; set; }
            public string ExtraField4 { get; set; }
            public string ExtraField5 { get; set; }
            public string ExtraField6 { get; set; }
            public string ExtraField7 { get; set; }
            public string ExtraField8 { get; set; }
            public string ExtraField9 { get; set; }
            public string ExtraField10 { get; set; }
            public string ExtraField11 { get; set; }
            public string ExtraField12 { get; set; }
            public string ExtraField13 { get; set; }
            public string ExtraField14 { get; set; }
            public string ExtraField15 { get; set; }
        }

        public sealed class GridRow
        {
            /// <summary>
            /// Backing store for Name, null on a new row; Name reads and writes it with no checks,
            /// so null or empty text passes through unchanged.
            /// </summary>
            private string text;
            // The one column of a name grid.
            public string Name { get { return text; } set { text = value; } }
        }

        /// <summary>
        /// Holds one description row: Bezeichnung first, then 40 numbered values VdiValue11 through
        /// VdiValue50, then Bemerkung last. Numbering starts at 11, so VdiValueN is value number
        /// N−10, e.g. VdiValue11 is the first and VdiValue50 the 40th; every property is null until
        /// set.
        /// </summary>
        public sealed class DescriptionRow
        {
            public string Bezeichnung { get; set; }
            public string VdiValue11 { get; set; }
            public string VdiValue12 { get; set; }
            public string VdiValue13 { get; set; }
            public string VdiValue14 { get; set; }
            public string VdiValue15 { get; set; }
            public string VdiValue16 { get; set; }
            public string VdiValue17 { get; set; }
            public string VdiValue18 { get; set; }
            public string VdiValue19 { get; set; }
            public string VdiValue20 { get; set; }
            public string VdiValue21 { get; set; }
            public string VdiValue22 { get; set; }
            public string VdiValue23 { get; set; }
            public string VdiValue24 { get; set; }
            public string VdiValue25 { get; set; }
            public string VdiValue26 { get; set; }
            public string VdiValue27 { get; set; }
            public string VdiValue28 { get; set; }
            public string VdiValue29 { get; set; }
            public string VdiValue30 { get; set; }
            public string VdiValue31 { get; set; }
            public string VdiValue32 { get; set; }
            public string VdiValue33 { get; set; }
            public string VdiValue34 { get; set; }
            public string VdiValue35 { get; set; }
            public string VdiValue36 { get; set; }
            public string VdiValue37 { get; set; }
            public string VdiValue38 { get; set; }
            public string VdiValue39 { get; set; }
            public string VdiValue40 { get; set; }
            public string VdiValue41 { get; set; }
            public string VdiValue42 { get; set; }
            public string VdiValue43 { get; set; }
            public string VdiValue44 { get; set; }
            public string VdiValue45 { get; set; }
            public string VdiValue46 { get; set; }
            public string VdiValue47 { get; set; }
            public string VdiValue48 { get; set; }
            public string VdiValue49 { get; set; }
            public string VdiValue50 { get; set; }
            public string Bemerkung { get; set; }
        }
    }
}
