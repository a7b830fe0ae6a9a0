using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class ItemEditorWindow : MahApps.Metro.Controls.MetroWindow
    {
        public sealed partial class ListEntry
        {
            string vorzeichen;
            string beschreibung;
            string bezeichnung;
            string nachzeichen;
            public string Vorzeichen 
            { 
                get { return vorzeichen; }
                set { vorzeichen = value; }
            }
            public string Bezeichnung 
            { 
                get { return bezeichnung; }
                set { bezeichnung = value; }
            }
            public string Nachzeichen 
            { 
                get { return nachzeichen; }
                set { nachzeichen = value; }
            }
            // The description is read and set only through these two accessors.
            public string cok ()
            {
                return beschreibung;
            }
            public void cok (string value)
            {
                beschreibung = value;
            }
        }

        Point dragStartPoint;
        bool isDragging;
        bool dropPending;
        string settingsFilePath = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641655186);
        List<ItemEditorWindow.ListEntry> signedEntries = new List<ItemEditorWindow.ListEntry>();
        List<ItemEditorWindow.ListEntry> listedEntries = new List<ItemEditorWindow.ListEntry>();
        List<ItemEditorWindow.ListEntry> extraEntries = new List<ItemEditorWindow.ListEntry>();
        List<ItemEditorWindow.ListEntry> otherEntries = new List<ItemEditorWindow.ListEntry>();

        public ItemEditorWindow ()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            InitializeComponent ();
            PopulateTree ();
            LoadFromXml (settingsFilePath);
            ExtraGrid.ItemsSource = null;
            ExtraGrid.CanUserAddRows = false;
            ExtraGrid.CanUserSortColumns = false;
            ExtraGrid.ItemsSource = extraEntries;
            OtherGrid.ItemsSource = null;
            OtherGrid.CanUserAddRows = false;
            OtherGrid.CanUserSortColumns = false;
            OtherGrid.ItemsSource = otherEntries;
            SignedGrid.ItemsSource = null;
            SignedGrid.CanUserAddRows = false;
            SignedGrid.CanUserSortColumns = false;
            SignedGrid.ItemsSource = signedEntries;
            ListedGrid.ItemsSource = null;
            ListedGrid.CanUserAddRows = false;
            ListedGrid.CanUserSortColumns = false;
            ListedGrid.ItemsSource = listedEntries;
            Mouse.OverrideCursor = null;
        }

        void ItemEditorWindow_Closing (object sender, System.ComponentModel.CancelEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SaveToXml (settingsFilePath);
            Mouse.OverrideCursor = null;
        }

        static DocumentTreeItem CreateGroup (string name, string image)
        {
            var group = new DocumentTreeItem ();
            group.BeschreibungItem = name;
            group.NameItem = name;
            group.ImgItem = image;
            return group;
        }

        static DocumentTreeItem CreateLeaf (string description, string name)
        {
            var leaf = new DocumentTreeItem ();
            leaf.BeschreibungItem = description;
            leaf.NameItem = name;
            leaf.FunktionItem = StringTable.sj (1641647708);
            leaf.ImgItem = StringTable.sj (1641647094);
            return leaf;
        }

        public void PopulateTree ()
        {
            DocumentTreeItem rootItem = CreateGroup (StringTable.sj (1641646978), StringTable.sj (1641647026));

            DocumentTreeItem firstGroup = CreateGroup (StringTable.sj (1641629649), StringTable.sj (1641647060));
            firstGroup.Items.Add (CreateLeaf (StringTable.sj (1641629603), StringTable.sj (1641655221)));
            firstGroup.Items.Add (CreateLeaf (StringTable.sj (1641629649), StringTable.sj (1641629649)));
            rootItem.Items.Add (firstGroup);

            DocumentTreeItem secondGroup = CreateGroup (StringTable.sj (1641613312), StringTable.sj (1641647060));
            secondGroup.Items.Add (CreateLeaf (StringTable.sj (1641613312), StringTable.sj (1641613312)));
            secondGroup.Items.Add (CreateLeaf (StringTable.sj (1641613350), StringTable.sj (1641613350)));
            rootItem.Items.Add (secondGroup);

            DocumentTreeItem thirdGroup = CreateGroup (StringTable.sj (1641614848), StringTable.sj (1641647060));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629643), StringTable.sj (1641629643)));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629675), StringTable.sj (1641629675)));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629495), StringTable.sj (1641629495)));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629525), StringTable.sj (1641629525)));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629548), StringTable.sj (1641629548)));
            thirdGroup.Items.Add (CreateLeaf (StringTable.sj (1641629463), StringTable.sj (1641629463)));
            rootItem.Items.Add (thirdGroup);

            DocumentTreeItem fourthGroup = CreateGroup (StringTable.sj (1641626835), StringTable.sj (1641647060));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628813), StringTable.sj (1641628813)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628841), StringTable.sj (1641628841)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628881), StringTable.sj (1641628881)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628912), StringTable.sj (1641628912)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628901), StringTable.sj (1641628901)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628685), StringTable.sj (1641628685)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628725), StringTable.sj (1641628725)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628767), StringTable.sj (1641655250)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641628797), StringTable.sj (1641628797)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641629080), StringTable.sj (1641629080)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641629059), StringTable.sj (1641629059)));
            fourthGroup.Items.Add (CreateLeaf (StringTable.sj (1641629148), StringTable.sj (1641629148)));
            rootItem.Items.Add (fourthGroup);

            EntryTree.Items.Add (rootItem);
            EntryTree.Focus ();
        }

        public void LoadFromXml (string path)
        {
            try
            {
                XElement root = LoadElement (path);
                if (root == null)
                {
                    return;
                }
                foreach (XElement element in root.Elements (StringTable.sj (1641651439)))
                {
                    List<ItemEditorWindow.ListEntry> target = signedEntries;
                    var entry = new ItemEditorWindow.ListEntry {Vorzeichen = element.Attribute (StringTable.sj (1641613641)).Value};
                    entry.cok (element.Attribute (StringTable.sj (1641655281)).Value);
                    entry.Bezeichnung = element.Attribute (StringTable.sj (1641624565)).Value;
                    entry.Nachzeichen = element.Attribute (StringTable.sj (1641655278)).Value;
                    target.Add (entry);
                }
                foreach (XElement element in root.Elements (StringTable.sj (1641642251)))
                {
                    List<ItemEditorWindow.ListEntry> target = listedEntries;
                    var entry = new ItemEditorWindow.ListEntry {Vorzeichen = element.Attribute (StringTable.sj (1641613641)).Value};
                    entry.cok (element.Attribute (StringTable.sj (1641655281)).Value);
                    entry.Bezeichnung = element.Attribute (StringTable.sj (1641624565)).Value;
                    entry.Nachzeichen = element.Attribute (StringTable.sj (1641655278)).Value;
                    target.Add (entry);
                }
                foreach (XElement element in root.Elements (StringTable.sj (1641655056)))
                {
                    List<ItemEditorWindow.ListEntry> target = extraEntries;
                    var entry = new ItemEditorWindow.ListEntry {Vorzeichen = element.Attribute (StringTable.sj (1641613641)).Value};
                    entry.cok (element.Attribute (StringTable.sj (1641655281)).Value);
                    entry.Bezeichnung = element.Attribute (StringTable.sj (1641624565)).Value;
                    entry.Nachzeichen = element.Attribute (StringTable.sj (1641655278)).Value;
                    target.Add (entry);
                }
                foreach (XElement element in root.Elements (StringTable.sj (1641655050)))
                {
                    List<ItemEditorWindow.ListEntry> target = otherEntries;
                    var entry = new ItemEditorWindow.ListEntry {Vorzeichen = element.Attribute (StringTable.sj (1641613641)).Value};
                    entry.cok (element.Attribute (StringTable.sj (1641655281)).Value);
                    entry.Bezeichnung = element.Attribute (StringTable.sj (1641624565)).Value;
                    entry.Nachzeichen = element.Attribute (StringTable.sj (1641655278)).Value;
                    target.Add (entry);
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show (ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        XElement LoadElement (string path)
        {
            try
            {
                return XElement.Load (path);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public void SaveToXml (string path)
        {
            var root = new XElement (StringTable.sj (1641614799));
            foreach (ItemEditorWindow.ListEntry entry in signedEntries)
            {
                var element = new XElement (StringTable.sj (1641651439), new object[] { new XAttribute (StringTable.sj (1641613641), entry.Vorzeichen), new XAttribute (StringTable.sj (1641655281), entry.cok ()), new XAttribute (StringTable.sj (1641624565), entry.Bezeichnung), new XAttribute (StringTable.sj (1641655278), entry.Nachzeichen) });
                root.Add (element);
            }
            foreach (ItemEditorWindow.ListEntry entry in listedEntries)
            {
                var element = new XElement (StringTable.sj (1641642251), new object[] { new XAttribute (StringTable.sj (1641613641), entry.Vorzeichen), new XAttribute (StringTable.sj (1641655281), entry.cok ()), new XAttribute (StringTable.sj (1641624565), entry.Bezeichnung), new XAttribute (StringTable.sj (1641655278), entry.Nachzeichen) });
                root.Add (element);
            }
            foreach (ItemEditorWindow.ListEntry entry in extraEntries)
            {
                var element = new XElement (StringTable.sj (1641655056), new object[] { new XAttribute (StringTable.sj (1641613641), entry.Vorzeichen), new XAttribute (StringTable.sj (1641655281), entry.cok ()), new XAttribute (StringTable.sj (1641624565), entry.Bezeichnung), new XAttribute (StringTable.sj (1641655278), entry.Nachzeichen) });
                root.Add (element);
            }
            foreach (ItemEditorWindow.ListEntry entry in otherEntries)
            {
                var element = new XElement (StringTable.sj (1641655050), new object[] { new XAttribute (StringTable.sj (1641613641), entry.Vorzeichen), new XAttribute (StringTable.sj (1641655281), entry.cok ()), new XAttribute (StringTable.sj (1641624565), entry.Bezeichnung), new XAttribute (StringTable.sj (1641655278), entry.Nachzeichen) });
                root.Add (element);
            }
            try
            {
                root.Save (path);
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        void StartDrag (MouseEventArgs e)
        {
            isDragging = true;
            object selected = EntryTree.SelectedItem;
            DataObject data = null;
            data = new DataObject (StringTable.sj (1641647790), selected);
            if (data != null)
            {
                DragDropEffects effects = DragDropEffects.Move;
                if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    effects = DragDropEffects.All;
                }
                DragDrop.DoDragDrop (EntryTree, data, effects);
            }
            dropPending = true;
            ListedGrid.Focus ();
            isDragging = false;
        }

        void ItemEditorWindow_KeyDown (object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Close ();
            }
        }

        void EntryTree_PreviewMouseDown (object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            dragStartPoint = e.GetPosition (null);
        }

        void EntryTree_PreviewMouseMove (object sender, MouseEventArgs e)
        {
            DocumentTreeItem treeItem = EntryTree.SelectedItem as DocumentTreeItem;
            if (treeItem == null)
            {
                return;
            }
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed || e.RightButton == System.Windows.Input.MouseButtonState.Pressed && !isDragging)
            {
                if (treeItem.FunktionItem == StringTable.sj (1641647708))
                {
                    Point position = e.GetPosition (null);
                    if (Math.Abs (position.X - dragStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs (position.Y - dragStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        StartDrag (e);
                    }
                }
            }
        }

        void RemoveListedButton_Click (object sender, RoutedEventArgs e)
        {
            if (ListedGrid.SelectedItem != null)
            {
                listedEntries.Remove ((ItemEditorWindow.ListEntry)ListedGrid.SelectedItem);
                ListedGrid.ItemsSource = null;
                ListedGrid.ItemsSource = listedEntries;
            }
        }

        void MoveListedUpButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = ListedGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = listedEntries.IndexOf (entry);
            if (index > 0)
            {
                listedEntries.Remove (entry);
                listedEntries.Insert (index - 1, entry);
                ListedGrid.SelectedItem = entry;
            }
            ListedGrid.Items.Refresh ();
        }

        void MoveListedDownButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = ListedGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = listedEntries.IndexOf (entry);
            if (index >= 0 && index < listedEntries.Count - 1)
            {
                listedEntries.Remove (entry);
                listedEntries.Insert (index + 1, entry);
                ListedGrid.SelectedItem = entry;
            }
            ListedGrid.Items.Refresh ();
        }

        void RemoveSignedButton_Click (object sender, RoutedEventArgs e)
        {
            if (SignedGrid.SelectedItem != null)
            {
                signedEntries.Remove ((ItemEditorWindow.ListEntry)SignedGrid.SelectedItem);
                SignedGrid.ItemsSource = null;
                SignedGrid.ItemsSource = signedEntries;
            }
            SignedGrid.Items.Refresh ();
        }

        void MoveSignedUpButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = SignedGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = signedEntries.IndexOf (entry);
            if (index > 0)
            {
                signedEntries.Remove (entry);
                signedEntries.Insert (index - 1, entry);
                SignedGrid.SelectedItem = entry;
            }
            SignedGrid.Items.Refresh ();
        }

        void MoveSignedDownButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = SignedGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = signedEntries.IndexOf (entry);
            if (index >= 0 && index < signedEntries.Count - 1)
            {
                signedEntries.Remove (entry);
                signedEntries.Insert (index + 1, entry);
                SignedGrid.SelectedItem = entry;
            }
            SignedGrid.Items.Refresh ();
        }

        void RemoveExtraButton_Click (object sender, RoutedEventArgs e)
        {
            if (ExtraGrid.SelectedItem != null)
            {
                extraEntries.Remove ((ItemEditorWindow.ListEntry)ExtraGrid.SelectedItem);
                ExtraGrid.ItemsSource = null;
                ExtraGrid.ItemsSource = extraEntries;
            }
            ExtraGrid.Items.Refresh ();
        }

        void MoveExtraUpButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = ExtraGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = extraEntries.IndexOf (entry);
            if (index > 0)
            {
                extraEntries.Remove (entry);
                extraEntries.Insert (index - 1, entry);
                ExtraGrid.SelectedItem = entry;
            }
            ExtraGrid.Items.Refresh ();
        }

        void MoveExtraDownButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = ExtraGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = extraEntries.IndexOf (entry);
            if (index >= 0 && index < extraEntries.Count - 1)
            {
                extraEntries.Remove (entry);
                extraEntries.Insert (index + 1, entry);
                ExtraGrid.SelectedItem = entry;
            }
            ExtraGrid.Items.Refresh ();
        }

        void RemoveOtherButton_Click (object sender, RoutedEventArgs e)
        {
            if (OtherGrid.SelectedItem != null)
            {
                otherEntries.Remove ((ItemEditorWindow.ListEntry)OtherGrid.SelectedItem);
                OtherGrid.ItemsSource = null;
                OtherGrid.ItemsSource = otherEntries;
            }
            OtherGrid.Items.Refresh ();
        }

        void MoveOtherUpButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = OtherGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = otherEntries.IndexOf (entry);
            if (index > 0)
            {
                otherEntries.Remove (entry);
                otherEntries.Insert (index - 1, entry);
                OtherGrid.SelectedItem = entry;
            }
            OtherGrid.Items.Refresh ();
        }

        void MoveOtherDownButton_Click (object sender, RoutedEventArgs e)
        {
            ItemEditorWindow.ListEntry entry = OtherGrid.SelectedItem as ItemEditorWindow.ListEntry;
            int index = otherEntries.IndexOf (entry);
            if (index >= 0 && index < otherEntries.Count - 1)
            {
                otherEntries.Remove (entry);
                otherEntries.Insert (index + 1, entry);
                OtherGrid.SelectedItem = entry;
            }
            OtherGrid.Items.Refresh ();
        }

        void ListedGrid_PreviewMouseMove (object sender, MouseEventArgs e)
        {
            if (dropPending)
            {
                Point position = Mouse.GetPosition (ListedGrid);
                DocumentTreeItem treeItem = EntryTree.SelectedItem as DocumentTreeItem;
                if (treeItem == null)
                {
                    dropPending = false;
                    return;
                }
                if (treeItem.FunktionItem == StringTable.sj (1641647708))
                {
                    HitTestResult hit = VisualTreeHelper.HitTest (ListedGrid, position);
                    if (hit != null && LogicalTreeHelper.GetParent (hit.VisualHit) != null)
                    {
                        List<ItemEditorWindow.ListEntry> target = listedEntries;
                        var entry = new ItemEditorWindow.ListEntry {Vorzeichen = StringTable.sj (1641628940)};
                        entry.cok (treeItem.BeschreibungItem);
                        entry.Bezeichnung = treeItem.NameItem;
                        entry.Nachzeichen = string.Empty;
                        target.Add (entry);
                        ListedGrid.ItemsSource = null;
                        ListedGrid.ItemsSource = listedEntries;
                    }
                }
                dropPending = false;
            }
        }

        void TabControl_PreviewMouseMove (object sender, MouseEventArgs e)
        {
        }

        void ExtraGrid_PreviewMouseMove (object sender, MouseEventArgs e)
        {
            if (dropPending)
            {
                Point position = Mouse.GetPosition (ExtraGrid);
                DocumentTreeItem treeItem = EntryTree.SelectedItem as DocumentTreeItem;
                if (treeItem == null)
                {
                    dropPending = false;
                    return;
                }
                if (treeItem.FunktionItem == StringTable.sj (1641647708))
                {
                    HitTestResult hit = VisualTreeHelper.HitTest (ExtraGrid, position);
                    if (hit != null && LogicalTreeHelper.GetParent (hit.VisualHit) != null)
                    {
                        List<ItemEditorWindow.ListEntry> target = extraEntries;
                        var entry = new ItemEditorWindow.ListEntry {Vorzeichen = StringTable.sj (1641628940)};
                        entry.cok (treeItem.BeschreibungItem);
                        entry.Bezeichnung = treeItem.NameItem;
                        entry.Nachzeichen = string.Empty;
                        target.Add (entry);
                        ExtraGrid.ItemsSource = null;
                        ExtraGrid.ItemsSource = extraEntries;
                    }
                }
                dropPending = false;
            }
        }

        void OtherGrid_PreviewMouseMove (object sender, MouseEventArgs e)
        {
            if (dropPending)
            {
                Point position = Mouse.GetPosition (OtherGrid);
                DocumentTreeItem treeItem = EntryTree.SelectedItem as DocumentTreeItem;
                if (treeItem == null)
                {
                    dropPending = false;
                    return;
                }
                if (treeItem.FunktionItem == StringTable.sj (1641647708))
                {
                    HitTestResult hit = VisualTreeHelper.HitTest (OtherGrid, position);
                    if (hit != null && LogicalTreeHelper.GetParent (hit.VisualHit) != null)
                    {
                        List<ItemEditorWindow.ListEntry> target = otherEntries;
                        var entry = new ItemEditorWindow.ListEntry {Vorzeichen = StringTable.sj (1641628940)};
                        entry.cok (treeItem.BeschreibungItem);
                        entry.Bezeichnung = treeItem.NameItem;
                        entry.Nachzeichen = string.Empty;
                        target.Add (entry);
                        OtherGrid.ItemsSource = null;
                        OtherGrid.ItemsSource = otherEntries;
                    }
                }
                dropPending = false;
            }
        }

        void SignedGrid_PreviewMouseMove (object sender, MouseEventArgs e)
        {
            if (dropPending)
            {
                Point position = Mouse.GetPosition (SignedGrid);
                DocumentTreeItem treeItem = EntryTree.SelectedItem as DocumentTreeItem;
                if (treeItem == null)
                {
                    dropPending = false;
                    return;
                }
                if (treeItem.FunktionItem == StringTable.sj (1641647708))
                {
                    HitTestResult hit = VisualTreeHelper.HitTest (SignedGrid, position);
                    if (hit != null && LogicalTreeHelper.GetParent (hit.VisualHit) != null)
                    {
                        List<ItemEditorWindow.ListEntry> target = signedEntries;
                        var entry = new ItemEditorWindow.ListEntry {Vorzeichen = StringTable.sj (1641628940)};
                        entry.cok (treeItem.BeschreibungItem);
                        entry.Bezeichnung = treeItem.NameItem;
                        entry.Nachzeichen = string.Empty;
                        target.Add (entry);
                        SignedGrid.ItemsSource = null;
                        SignedGrid.ItemsSource = signedEntries;
                    }
                }
                dropPending = false;
            }
        }

        void OpenButton_Click (object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog ();
                dialog.Title = StringTable.sj (1641655044);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = StringTable.sj (1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = StringTable.sj (1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                dialog.Filters.Add (new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter (string.Empty, StringTable.sj (1641646677)));
                if (dialog.ShowDialog () == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    signedEntries = new List<ItemEditorWindow.ListEntry>();
                    listedEntries = new List<ItemEditorWindow.ListEntry>();
                    extraEntries = new List<ItemEditorWindow.ListEntry>();
                    otherEntries = new List<ItemEditorWindow.ListEntry>();
                    LoadFromXml (dialog.FileName);
                    ExtraGrid.ItemsSource = null;
                    ExtraGrid.CanUserAddRows = false;
                    ExtraGrid.ItemsSource = extraEntries;
                    OtherGrid.ItemsSource = null;
                    OtherGrid.CanUserAddRows = false;
                    OtherGrid.ItemsSource = otherEntries;
                    SignedGrid.ItemsSource = null;
                    SignedGrid.CanUserAddRows = false;
                    SignedGrid.ItemsSource = signedEntries;
                    ListedGrid.ItemsSource = null;
                    ListedGrid.CanUserAddRows = false;
                    ListedGrid.ItemsSource = listedEntries;
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show (ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Activate ();
        }

        void SaveButton_Click (object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog ();
                dialog.Title = StringTable.sj (1641655085);
                dialog.InitialDirectory = StringTable.sj (1641622296);
                dialog.AddToMostRecentlyUsedList = false;
                dialog.DefaultDirectory = StringTable.sj (1641622296);
                dialog.EnsureFileExists = false;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.ShowPlacesList = true;
                dialog.DefaultExtension = StringTable.sj (1641615200);
                dialog.DefaultFileName = StringTable.sj (1641655112);
                dialog.Filters.Add (new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter (string.Empty, StringTable.sj (1641646677)));
                if (dialog.ShowDialog () == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    if (File.Exists (dialog.FileName))
                    {
                        File.Delete (dialog.FileName);
                    }
                    SaveToXml (dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show (ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Activate ();
        }
    }
}
