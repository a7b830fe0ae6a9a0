/*
 * Event handlers for a docking window, grouped around three jobs. The three panel handlers look up
 * a docked panel by its content id and bring it into view in whatever way its current state needs.
 * The recent-files handlers fill five fixed menu items, newest entry first, then open the clicked
 * button's context menu. The item handlers launch the path shown in the matching menu item. The
 * command handlers each pass a click straight to one label-layout method on Canvas. The item
 * handlers read their path from the menu item header, so they depend on OnRecentFilesMenuOpening
 * having filled it.
 */
#pragma warning disable 1591

using System.Linq;
using AvalonDock.Layout;

namespace App.Export {
    
    
    /// <summary>
    /// ExportWindow2
    /// </summary>
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {
        
        
        
        
        /// <summary>
        /// Single throws if the layout has no anchorable with ContentId "Screenviewer", or more
        /// than one. A hidden panel is shown again. A visible one is only made active. Any other
        /// panel is added back to the layout.
        /// </summary>
        private void OnTogglePanelOne(object sender, System.Windows.RoutedEventArgs e) {
            AvalonDock.Layout.LayoutAnchorable anchorable = DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutAnchorable>().Single((candidate) => (candidate.ContentId == "Screenviewer"));
            if (anchorable.IsHidden) {
                anchorable.Show();
            }
            else {
                if (anchorable.IsVisible) {
                    anchorable.IsActive = true;
                }
                else {
                    // The panel is neither hidden nor visible, so it has no place in the layout.
                    // Bottom combined with Most docks it along the bottom edge of the whole
                    // layout.
                    anchorable.AddToLayout(DockingManager, AvalonDock.Layout.AnchorableShowStrategy.Bottom | AvalonDock.Layout.AnchorableShowStrategy.Most);
                }
            }
        }
        
        /// <summary>
        /// Same three-way show logic as OnTogglePanelOne, applied to the panel whose ContentId is
        /// "Formanagement".
        /// </summary>
        private void OnTogglePanelTwo(object sender, System.Windows.RoutedEventArgs e) {
            AvalonDock.Layout.LayoutAnchorable anchorable = DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutAnchorable>().Single((candidate) => (candidate.ContentId == "Formanagement"));
            if (anchorable.IsHidden) {
                anchorable.Show();
            }
            else {
                if (anchorable.IsVisible) {
                    anchorable.IsActive = true;
                }
                else {
                    anchorable.AddToLayout(DockingManager, AvalonDock.Layout.AnchorableShowStrategy.Bottom | AvalonDock.Layout.AnchorableShowStrategy.Most);
                }
            }
        }
        
        /// <summary>
        /// Same three-way show logic as OnTogglePanelOne, applied to the panel whose ContentId is
        /// "Zeichnungsverwaltung".
        /// </summary>
        private void OnTogglePanelThree(object sender, System.Windows.RoutedEventArgs e) {
            AvalonDock.Layout.LayoutAnchorable anchorable = DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutAnchorable>().Single((candidate) => (candidate.ContentId == "Zeichnungsverwaltung"));
            if (anchorable.IsHidden) {
                anchorable.Show();
            }
            else {
                if (anchorable.IsVisible) {
                    anchorable.IsActive = true;
                }
                else {
                    anchorable.AddToLayout(DockingManager, AvalonDock.Layout.AnchorableShowStrategy.Bottom | AvalonDock.Layout.AnchorableShowStrategy.Most);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the recent-files menu each time it opens. Entries are sorted by Zeit, newest
        /// first, and the first five fill MenuItem01 to MenuItem05. For example, with three
        /// entries, items one to three show the three Pfad values newest first, and items four and
        /// five are collapsed. With none, all five are collapsed.
        /// </summary>
        private void OnRecentFilesMenuOpening(object sender, System.Windows.RoutedEventArgs e) {
            System.Collections.Generic.List<RecentFileEntry> recentFiles = new System.Collections.Generic.List<RecentFileEntry>();
            recentFiles = AppEnvironment2.Instance().GetRecentFiles().OrderByDescending((entry) => entry.Zeit).ToList();
            if ((recentFiles != null)) {
                // Each slot checks Count before indexing, so a short list never reads past its
                // end. A collapsed item keeps its old Header, but it cannot be clicked while
                // collapsed.
                if ((recentFiles.Count > 0)) {
                    MenuItem01.Header = recentFiles[0].Pfad;
                    MenuItem01.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    MenuItem01.Visibility = System.Windows.Visibility.Collapsed;
                }
                if ((recentFiles.Count > 1)) {
                    MenuItem02.Header = recentFiles[1].Pfad;
                    MenuItem02.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    MenuItem02.Visibility = System.Windows.Visibility.Collapsed;
                }
                if ((recentFiles.Count > 2)) {
                    MenuItem03.Header = recentFiles[2].Pfad;
                    MenuItem03.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    MenuItem03.Visibility = System.Windows.Visibility.Collapsed;
                }
                if ((recentFiles.Count > 3)) {
                    MenuItem04.Header = recentFiles[3].Pfad;
                    MenuItem04.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    MenuItem04.Visibility = System.Windows.Visibility.Collapsed;
                }
                if ((recentFiles.Count > 4)) {
                    MenuItem05.Header = recentFiles[4].Pfad;
                    MenuItem05.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    MenuItem05.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            // The sender must be a Button with a ContextMenu. Setting PlacementTarget before
            // IsOpen makes the menu appear next to that button.
            System.Windows.Controls.Button button = (sender as System.Windows.Controls.Button);
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
            // Marking the event handled stops it from routing any further once the menu has been
            // opened here.
            e.Handled = true;
        }
        
        /// <summary>
        /// Opens the path shown in the first menu item. The Header is only set once
        /// OnRecentFilesMenuOpening has filled this slot, and it is null before then, which the
        /// check guards against.
        /// </summary>
        private void OnOpenRecentFile1(object sender, System.Windows.RoutedEventArgs e) {
            if ((MenuItem01.Header != null)) {
                try {
                    // With UseShellExecute, the operating system opens the path with its
                    // associated program instead of running it as an executable. Any failure, such
                    // as a file that has since been deleted, is swallowed, so the click simply
                    // does nothing.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MenuItem01.Header.ToString()) { UseShellExecute = true });
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Same as OnOpenRecentFile1, for the second slot.
        /// </summary>
        private void OnOpenRecentFile2(object sender, System.Windows.RoutedEventArgs e) {
            if ((MenuItem02.Header != null)) {
                try {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MenuItem02.Header.ToString()) { UseShellExecute = true });
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Same as OnOpenRecentFile1, for the third slot.
        /// </summary>
        private void OnOpenRecentFile3(object sender, System.Windows.RoutedEventArgs e) {
            if ((MenuItem03.Header != null)) {
                try {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MenuItem03.Header.ToString()) { UseShellExecute = true });
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Same as OnOpenRecentFile1, for the fourth slot.
        /// </summary>
        private void OnOpenRecentFile4(object sender, System.Windows.RoutedEventArgs e) {
            if ((MenuItem04.Header != null)) {
                try {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MenuItem04.Header.ToString()) { UseShellExecute = true });
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Same as OnOpenRecentFile1, for the fifth slot.
        /// </summary>
        private void OnOpenRecentFile5(object sender, System.Windows.RoutedEventArgs e) {
            if ((MenuItem05.Header != null)) {
                try {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MenuItem05.Header.ToString()) { UseShellExecute = true });
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Opens the button's context menu without refreshing it, so the items show whatever the
        /// last refresh left in them.
        /// </summary>
        private void OnOpenRecentMenuButton(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.Button button = (sender as System.Windows.Controls.Button);
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
            e.Handled = true;
        }
        
        /// <summary>
        /// Each command handler forwards its click to one label-layout method on Canvas. The button
        /// decides which layout is applied, and the event arguments are not used.
        /// </summary>
        private void OnCommandOneClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyTopLeftOutsideLabelLayout();
        }
        
        private void OnCommandTwoClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyTopLeftLabelLayout();
        }
        
        private void OnCommandThreeClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyTopRightLabelLayout();
        }
        
        private void OnCommandFourClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyCenterLeftLabelLayout();
        }
        
        private void OnCommandFiveClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyCenterLabelLayout();
        }
        
        private void OnCommandSixClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyCenterRightLabelLayout();
        }
        
        /// <summary>
        /// This handler calls ApplyTopLeftLabelLayout2, a separate method from the
        /// ApplyTopLeftLabelLayout called by OnCommandTwoClicked.
        /// </summary>
        private void OnCommandSevenClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyTopLeftLabelLayout2();
        }
        
        private void OnCommandEightClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyBottomLeftLabelLayout();
        }
        
        /// <summary>
        /// The last command applies the bottom-right label layout.
        /// </summary>
        private void OnCommandNineClicked(object sender, System.Windows.RoutedEventArgs e) {
            Canvas.ApplyBottomRightLabelLayout();
        }
    }
}


#pragma warning restore 1591
