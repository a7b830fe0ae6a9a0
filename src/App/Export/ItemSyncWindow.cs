/*
 * Compares the LAYER entries under CONFIG/EXCLUDES in a source XML file with those in a saved copy
 * in the app data folder, shows the result in three grids, and writes a new saved copy based on
 * the ticked rows. The constructor loads the saved file into myList and the source file into
 * myList_alle. ComputeDifferences then splits them by bezeichnung into source-only (left grid),
 * shared (right grid) and saved-only (bottom grid) lists. The select and clear buttons only flip
 * IsSelected on one list and rebind its grid. Button3 calls SaveState, which overwrites the file
 * at path2, and then closes the window.
 */
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Xceed.Wpf.Toolkit;


namespace App.Export
{
    public sealed partial class ItemSyncWindow : MetroWindow
    {
        /// <summary>
        /// Source file inside the folder given to the constructor; it is only read, never written.
        /// </summary>
        string path1 = string.Empty;
        /// <summary>
        /// Saved file in the app data folder; it is read at start-up and overwritten by SaveState.
        /// </summary>
        string path2 = string.Empty;

        /// <summary>
        /// Every LAYER read from the source file, in file order.
        /// </summary>
        List<SyncItem> myList_alle = new List<SyncItem>();
        /// <summary>
        /// Saved-only entries: in myList with no bezeichnung match in myList_alle; bound to the
        /// bottom grid.
        /// </summary>
        List<SyncItem> myList_alle_nicht_aktiv = new List<SyncItem>();


        /// <summary>
        /// Every LAYER read from the saved file.
        /// </summary>
        List<SyncItem> myList = new List<SyncItem>();
        /// <summary>
        /// Source entries whose bezeichnung also occurs in myList; bound to the right grid.
        /// </summary>
        List<SyncItem> myList_aktiv = new List<SyncItem>();
        /// <summary>
        /// Source entries with no match in myList; bound to the left grid.
        /// </summary>
        List<SyncItem> myList_nicht_aktiv = new List<SyncItem>();

        public ItemSyncWindow(string path)
        {
            InitializeComponent();
            // The wait cursor covers both file reads and the comparison and is cleared at the end
            // of the constructor.
            Mouse.OverrideCursor = Cursors.Wait;

            path1 = path + @"\filterfelder_allFelder.xml";

            path2 = ContextHolder.GetCurrent().GetAppDataFolder() + @"\filterfelder_allFelder.xml";
            // Both loads must finish before ComputeDifferences, which reads both lists.
            this.LoadSavedItems();

         
            
            this.LoadSourceItems();

          
            this.ComputeDifferences();
            
            this.BottomGrid.ItemsSource = null;
            this.BottomGrid.ItemsSource = myList_alle_nicht_aktiv;
            // Rows come only from ComputeDifferences; users cannot append rows, and no columns are
            // generated from SyncItem's properties.
            this.BottomGrid.CanUserAddRows = false;
            this.BottomGrid.AutoGenerateColumns = false;

            this.RightGrid.ItemsSource = null;
            this.RightGrid.ItemsSource = myList_aktiv;
            this.RightGrid.CanUserAddRows = false;
            this.RightGrid.AutoGenerateColumns = false;


            this.LeftGrid.ItemsSource = null;
            this.LeftGrid.ItemsSource = myList_nicht_aktiv;
            this.LeftGrid.CanUserAddRows = false;
            this.LeftGrid.AutoGenerateColumns = false;

            Mouse.OverrideCursor = null;
        }

     

        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            // The file at path2 is written before the window closes.
            SaveState();
            this.Close();
        }

        /// <summary>
        /// Returns the parsed root element. If loading or parsing fails, it shows the stack trace
        /// as the text and the exception message as the caption, then returns null, which callers
        /// treat as having no entries.
        /// </summary>
        private XElement ReadXML(string path)
        {
            try
            {
                XElement xml1 = XElement.Load(path);
                return xml1;
            }
            catch (Exception x)
            {
                System.Windows.MessageBox.Show(x.StackTrace, x.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;
        }
        //alle_felder
        public void ComputeDifferences()  
        {
            // Matching is by exact, case-sensitive bezeichnung. Example: source {A, B} and saved
            // {B, C} give myList_aktiv {B}, myList_nicht_aktiv {A} and myList_alle_nicht_aktiv
            // {C}. New unselected SyncItem objects are created, so ticking rows leaves myList and
            // myList_alle untouched. The lists are appended to without clearing, so the method
            // must run only once per load.
            try
            {      
                int count = 0;
                foreach (SyncItem item in myList_alle)
                {
                    count = 0;
                    foreach (SyncItem item3 in myList)
                    {
                        if (item.bezeichnung == item3.bezeichnung)
                        {
                            // One row is added per matching saved entry, so a bezeichnung that
                            // appears twice in the saved file gives two right-grid rows; the copy
                            // carries the source element.
                            myList_aktiv.Add(new SyncItem { IsSelected = false, bezeichnung = item.bezeichnung, Geometry = item.Geometry, xml = item.xml });
                            ++count;
                        }                      
                    }
                    // count stays 0 only when no saved entry matched.
                    if (count == 0)
                    {
                        myList_nicht_aktiv.Add(new SyncItem { IsSelected = false, bezeichnung = item.bezeichnung, Geometry = item.Geometry, xml = item.xml });
                    }                  
                }
                
                // Reverse pass that finds saved entries absent from the source; these copies carry
                // the saved element.
                foreach (SyncItem item in myList)
                {
                    int count1 = 0;
                    foreach (SyncItem item2 in myList_alle)
                    {
                        if (item.bezeichnung == item2.bezeichnung)
                        {
                            count1 = 1;
                        }
                    }
                    if (count1 == 0)
                    {
                        myList_alle_nicht_aktiv.Add(new SyncItem { IsSelected = false, bezeichnung = item.bezeichnung, Geometry = item.Geometry, xml = item.xml });
                    }
                }
            }
            catch (Exception x)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(x.StackTrace, x.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }


           
        }
        //schreiben XML
        public void SaveState()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // Rebuilds the whole document as PLUGIN with an empty LAYERS and a CONFIG/EXCLUDES
                // holding the chosen LAYER elements, replacing whatever path2 held.
                XElement datapath = new XElement("PLUGIN");
                
                XElement datapath4 = new XElement("LAYERS");
                datapath.Add(datapath4);

                XElement datapath2 = new XElement("CONFIG");
                XElement datapath3 = new XElement("EXCLUDES");
                //---------------------
                foreach (SyncItem item3 in myList_nicht_aktiv)
                {
                    // Source-only entries are written only when ticked.
                    if(item3.IsSelected)
                    {
                        datapath3.Add(item3.xml);
                    }
                }
                //----------------
                foreach (SyncItem item in myList_aktiv)
                {
                    // Shared entries are always written: a ticked row writes the source version,
                    // and an unticked row keeps the saved version.
                    if(item.IsSelected)
                    {
                        datapath3.Add(item.xml);
                    }
                    else
                    {
                        // A match always exists here, because myList_aktiv holds only names that
                        // ComputeDifferences found in myList; when names repeat, the first saved
                        // entry is used.
                        datapath3.Add(myList.FirstOrDefault(a => a.bezeichnung == item.bezeichnung).xml);
                    }
                }
                //-----------------------------------------
                foreach (SyncItem item2 in myList_alle_nicht_aktiv)
                {                    
                    // Saved-only entries are kept unless ticked, so ticking one removes it from
                    // the saved file.
                    if(!(item2.IsSelected))
                    {
                        datapath3.Add(item2.xml);
                    }                 
                }

                datapath2.Add(datapath3);
                datapath.Add(datapath2);
                 
                datapath.Save(path2);
            }          
            catch (Exception x)
            {
                // On any exception the error is shown, the file is not saved by this call, and the
                // cursor is still reset below.
                Xceed.Wpf.Toolkit.MessageBox.Show(x.StackTrace, x.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Mouse.OverrideCursor = null;
        }
    
        //lesen

        public void LoadSourceItems()
        {

            try
            {
                // A missing source file leaves myList_alle empty, so every saved entry ends up in
                // the bottom grid.
                if (File.Exists(path1))
                {
                    XElement xelement1 = ReadXML(path1);
                    if (xelement1 == null)
                    {
                        return;
                    }

                    IEnumerable<XElement> _LAYER2 = xelement1.Elements("CONFIG").Elements("EXCLUDES").Elements("LAYER");
                    foreach (XElement item2 in _LAYER2)
                    {
                        // A LAYER lacking a bezeichnung or Geometry attribute throws here; the
                        // catch shows the error, and entries read before it stay in the list.
                        myList_alle.Add(new SyncItem { IsSelected = false, bezeichnung = item2.Attribute("bezeichnung").Value, Geometry = item2.Attribute("Geometry").Value, xml = item2 });                        
                    }
                }
            }
            catch (Exception x)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(x.StackTrace, x.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        public void LoadSavedItems()
        {
            try
            {
                // A missing saved file leaves myList empty, so every source entry lands in the
                // left grid.
                if (File.Exists(path2))
                {
                    XElement xelement1 = ReadXML(path2);
                    if (xelement1 == null)
                    {
                        return;
                    }

                    IEnumerable<XElement> _LAYER2 = xelement1.Elements("CONFIG").Elements("EXCLUDES").Elements("LAYER");
                    foreach (XElement item2 in _LAYER2)
                    {
                        // Parsing is the same as in LoadSourceItems, with the same partial load
                        // when an attribute is missing.
                        myList.Add(new SyncItem { IsSelected = false, bezeichnung = item2.Attribute("bezeichnung").Value, Geometry = item2.Attribute("Geometry").Value, xml = item2 });
                    }
                }
            }
            catch (Exception x)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(x.StackTrace, x.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        //-------------------------------nicht aktive Felder  -----------------------
        private void Button4_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_alle_nicht_aktiv)
            {
                // Ticking every bottom row makes SaveState drop all saved-only entries.
                item.IsSelected = true;
            }
            // SyncItem raises no change notifications, so the grid is detached and reattached to
            // show the new check state.
            BottomGrid.ItemsSource = null;
            BottomGrid.ItemsSource = myList_alle_nicht_aktiv;

        }

        private void Button5_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_alle_nicht_aktiv)
            {
                // With every bottom row cleared, all saved-only entries are kept on save.
                item.IsSelected = false;
            }
            BottomGrid.ItemsSource = null;
            BottomGrid.ItemsSource = myList_alle_nicht_aktiv;
        }

        //-------------------------------aktive Felder -----------------------
        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_aktiv)
            {
                // Ticked shared rows are saved with the source version.
                item.IsSelected = true;
            }
            RightGrid.ItemsSource = null;
            RightGrid.ItemsSource = myList_aktiv;
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_aktiv)
            {
                // Unticked shared rows keep their saved version.
                item.IsSelected = false;
            }

            RightGrid.ItemsSource = null;
            RightGrid.ItemsSource = myList_aktiv;
        }

       
        //alles aktiv
        private void Button6_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_nicht_aktiv)
            {
                // Ticked source-only rows are added to the saved file.
                item.IsSelected = true;
            }
            LeftGrid.ItemsSource = null;
            LeftGrid.ItemsSource = myList_nicht_aktiv;
        }
        //alles nicht aktiv
        private void Button7_Click(object sender, RoutedEventArgs e)
        {
            foreach (SyncItem item in myList_nicht_aktiv)
            {
                // Unticked source-only rows are left out of the saved file.
                item.IsSelected = false;
            }
            LeftGrid.ItemsSource = null;
            LeftGrid.ItemsSource = myList_nicht_aktiv;

        }

        /// <summary>
        /// Row model with plain properties and no change notification. IsSelected is set by the
        /// select buttons and read by SaveState, and xml holds the LAYER element that SaveState
        /// writes back.
        /// </summary>
        public sealed class SyncItem                
        {
            private bool _work;
            private string _bezeichnung;
            private string _Geometry;
            private XElement _xml;
            public bool IsSelected { get => _work; set => _work = value; }
            public string bezeichnung { get => _bezeichnung; set => _bezeichnung = value; }
            public string Geometry { get => _Geometry; set => _Geometry = value; }
            public XElement xml { get => _xml; set => _xml = value; }
        }

       
    }
}
