/*
 * Hosts a diagram canvas inside a zoom-and-pan view and a docking layout, and routes mouse, wheel
 * and command events into changes of view offset and scale. The constructor runs under a wait
 * cursor: it builds the UI, hooks a global exception handler, attaches canvas events and replaces
 * the shared session state before loading settings and preparing the view. Property-grid handlers
 * copy each edited value by reflection onto the selected canvas items of one type. Zoom snapshots
 * flow one way: SaveZoomView records offset and scale and enables the restore command, and
 * RestoreSavedZoom applies them and disables it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using AvalonDock.Layout;
using AvalonDock.Layout.Serialization;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Set on a middle-button press or while the right button is held, and cleared on every
        /// mouse-up over the canvas.
        /// </summary>
        private bool isPanning;
        /// <summary>
        /// Last pan sample in window coordinates. (0,0) means no previous sample, so the first move
        /// after a mouse-up only records a position, and a real sample exactly at the window origin
        /// is also treated as none.
        /// </summary>
        private Point lastMousePosition = new Point(0.0, 0.0);
        /// <summary>
        /// Content-space rectangle (offset plus viewport size) captured by SaveZoomView and handed
        /// back to AnimatedZoomTo by RestoreSavedZoom.
        /// </summary>
        private Rect savedZoomRect;
        private double savedZoomScale;
        /// <summary>
        /// Backs the CanExecute result for the restore-zoom command; true only between a save and
        /// the next restore.
        /// </summary>
        private bool canRestoreZoom;

        private TemplateToken anlageResolver = new TemplateToken();
        private List<ExcelExport_Kabel> cables = new List<ExcelExport_Kabel>();
        private List<ExcelExport_Datenpunkt> dataPoints = new List<ExcelExport_Datenpunkt>();
        private List<ExcelExport_Artikel> articles = new List<ExcelExport_Artikel>();
        private List<ExcelExport_Artikel> ArticleGroupExports = new List<ExcelExport_Artikel>();
        private List<ExcelExport_Betriebsmittel> equipment = new List<ExcelExport_Betriebsmittel>();
        private List<CategoryRecord> ConnectorExports = new List<CategoryRecord>();
        private List<DocumentItem> files = new List<DocumentItem>();
        private string SearchText = string.Empty;
        private List<DeviceItem> bmItems = new List<DeviceItem>();
        private List<ExcelExport_Kabel> cableRows = new List<ExcelExport_Kabel>();
        private List<ExcelExport_Datenpunkt> dataPoints2 = new List<ExcelExport_Datenpunkt>();
        private List<ExcelExport_Artikel> articleRows = new List<ExcelExport_Artikel>();
        private List<ExcelExport_Artikel> articles2 = new List<ExcelExport_Artikel>();
        private List<ExcelExport_Betriebsmittel> equipmentItems = new List<ExcelExport_Betriebsmittel>();
        private List<CategoryRecord> filteredBoItems = new List<CategoryRecord>();
        private List<DocumentItem> documentRows = new List<DocumentItem>();
        private List<DocumentItem> documentFiles = new List<DocumentItem>();
        private List<Cable> cables2 = new List<Cable>();
        private List<DataPoint> Functions = new List<DataPoint>();
        private List<Article> products = new List<Article>();
        private List<Article> Accessories = new List<Article>();
        private List<AdditionalArticle> OptionalProducts = new List<AdditionalArticle>();
        private List<string> manufacturers = new List<string>();
        private List<string> productGroups = new List<string>();
        private List<string> stringListC = new List<string>();
        private List<string> stringListD = new List<string>();
        private List<CatalogGroup> ProjectGroups = new List<CatalogGroup>();
        /// <summary>
        /// Assigned in the constructor as the current data path joined to a fixed suffix.
        /// </summary>
        private string databasePath = string.Empty;
        private string ProjectKey = string.Empty;
        private bool isLoaded;
        private Point anchorPoint;

        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumSize, IntPtr maximumSize);

        /// <summary>
        /// SetClassLongPtr is the pointer-sized variant for 64-bit processes;
        /// SetClassLongForPlatform chooses between this and the next entry point.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetClassLong")]
        public static extern uint SetClassLong(IntPtr hWnd, int index, uint newLong);

        [DllImport("user32.dll", EntryPoint = "SetClassLongPtr")]
        public static extern IntPtr SetClassLongPtr(IntPtr hWnd, int index, IntPtr newLong);

        [DllImport("user32.dll", EntryPoint = "GetSysColorBrush")]
        private static extern IntPtr GetSysColorBrush(int index);

        /// <summary>
        /// Order matters here: InitializeComponent must run before any named control such as Canvas
        /// or the anchorables is touched, and the session singleton must be replaced before its
        /// setters reset it.
        /// </summary>
        public ExportWindow2()
        {
            // The wait cursor stays overridden for the whole setup and is released at the end of
            // the constructor; an exception before then leaves it in place.
            Mouse.OverrideCursor = Cursors.Wait;
            InitializeComponent();
            // Routes every unhandled UI-thread exception to a dialog instead of ending the
            // process.
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
            Spire.License.LicenseProvider.SetLicenseKey(StringTable.sj(1641652229));
            MigrateRegistrySettings();

            Canvas.PreviewMouseUp += OnCanvasMouseUp;
            Canvas.MouseLeave += OnCanvasMouseMoveCursor;
            Canvas.PreviewMouseMove += OnCanvasMousePan;
            Canvas.PreviewMouseDown += OnCanvasMouseDownPan;
            // Every change of canvas content queues a refresh of the property panels.
            Canvas.AddContentChanged(RefreshOnBackgroundThread);

            // A fresh SessionState is installed first, and the calls below reset grid size, marker
            // opacity, names, recent files, details visibility and the selection to known
            // defaults.
            AppEnvironment2.SetInstance(new SessionState());
            AppEnvironment2.Instance().SetGridSize(5);
            AppEnvironment2.Instance().SetMarkerOpacity(1.0);
            AppEnvironment2.Instance().SetVorBmk(string.Empty);
            AppEnvironment2.Instance().SetBmk(string.Empty);
            AppEnvironment2.Instance().SetAnlageGewerk(string.Empty);
            AppEnvironment2.Instance().SetAnlageBmk(string.Empty);
            AppEnvironment2.Instance().SetRecentFiles(new List<RecentFileEntry>());
            AppEnvironment2.Instance().DetailsVisible(false);
            AppEnvironment2.Instance().SetSelectedItem((DocumentTreeItem) null);

            LoadSettings();
            ResetView();
            ToggleDetails();
            RefreshThumbnails();
            SelectSingleView();
            databasePath = AppEnvironment.GetCurrent().GetDataPath() + StringTable.sj(1641655443);
            // Four docked panels start hidden and the settings flyout starts closed.
            anchorableD.Hide();
            anchorableE.Hide();
            anchorableF.Hide();
            anchorableG.Hide();
            settingsFlyout.IsOpen = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Ends the process at once, so other closing handlers, pending work and normal shutdown
        /// cleanup do not run; the cancel argument is never consulted.
        /// </summary>
        private void ExitOnClose(object sender, CancelEventArgs e)
        {
            Process.GetCurrentProcess().Kill();
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ShowUnhandledExceptionDialog(e);
        }

        /// <summary>
        /// Marking the exception handled keeps the application running. Yes and Cancel on the first
        /// dialog continue; only No followed by Yes on the second dialog shuts down. The inner
        /// exception's message is appended when there is one; the null branch concatenates as an
        /// empty string.
        /// </summary>
        private void ShowUnhandledExceptionDialog(DispatcherUnhandledExceptionEventArgs args)
        {
            args.Handled = true;
            if (
                Xceed.Wpf.Toolkit.MessageBox.Show(
                    string.Format(StringTable.sj(1641656425),
                        args.Exception.Message + (args.Exception.InnerException != null
                            ? StringTable.sj(1641629590) + args.Exception.InnerException.Message
                            : null)), StringTable.sj(1641656632), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation) ==
                MessageBoxResult.No)
            {
                if (Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.sj(1641656608), StringTable.sj(1641658025), MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// IntPtr.Size greater than 4 means a 64-bit process, which uses SetClassLongPtr; a 32-bit
        /// process narrows the value to 32 bits for SetClassLong and widens the result back to
        /// IntPtr.
        /// </summary>
        public static IntPtr SetClassLongForPlatform(IntPtr hWnd, int index, IntPtr newLong)
        {
            if (IntPtr.Size > 4)
            {
                return SetClassLongPtr(hWnd, index, newLong);
            }
            return new IntPtr(SetClassLong(hWnd, index, (uint) newLong.ToInt32()));
        }

        /// <summary>
        /// Holding either Ctrl key saves the current docking layout; otherwise the saved layout is
        /// loaded.
        /// </summary>
        private void OnLayoutCommand(object sender, RoutedEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                SaveLayout();
                return;
            }
            if (Keyboard.IsKeyDown(Key.RightCtrl))
            {
                SaveLayout();
                return;
            }
            LoadLayout();
        }

        /// <summary>
        /// Writes the DockingManager layout as XML to a fixed file name in the base directory. Any
        /// exception is swallowed, so a failed save leaves no trace.
        /// </summary>
        private void SaveLayout()
        {
            try
            {
                XmlLayoutSerializer serializer = new XmlLayoutSerializer(DockingManager);
                using (StreamWriter writer = new StreamWriter(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641658059))) serializer.Serialize(writer);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing when the layout file is absent, and swallows all errors, so a bad file
        /// leaves the current layout as it was.
        /// </summary>
        private void LoadLayout()
        {
            try
            {
                if (File.Exists(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641658059)))
                {
                    // Captures the non-selected contents before deserializing; the holder's
                    // callback is raised for each content while the saved layout is read.
                    LayoutContentHolder holder = new LayoutContentHolder();
                    holder.Contents = DockingManager.Layout.Descendents().OfType<AvalonDock.Layout.LayoutContent>()
                        .Where(content => content.IsSelected != true).ToArray();
                    XmlLayoutSerializer serializer = new XmlLayoutSerializer(DockingManager);
                    serializer.LayoutSerializationCallback += holder.OnLayoutSerializationCallback;
                    using (StreamReader reader = new StreamReader(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641658059))) serializer.Deserialize(reader);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handling the event stops an enclosing scroll viewer from scrolling. Each wheel event
        /// zooms by one fixed 0.3 step around the cursor, whatever the size of Delta, and a Delta
        /// of zero does nothing.
        /// </summary>
        private void OnMouseWheelZoom(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            if (e.Delta > 0)
            {
                Point position = e.GetPosition(Canvas);
                ZoomInAbout(position);
                return;
            }
            if (e.Delta < 0)
            {
                Point position = e.GetPosition(Canvas);
                ZoomOutAbout(position);
            }
        }

        /// <summary>
        /// Cancels bring-into-view requests so that focusing a child element does not scroll the
        /// view on its own.
        /// </summary>
        private void SuppressBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The FileName set in the initializer replaces the one passed to the constructor, so
        /// filePath is used only for the argument (its file-name part) and the working directory.
        /// WaitForExit blocks the calling thread until the started process ends.
        /// </summary>
        public void OpenExternalFile()
        {
            Process process = new Process() {EnableRaisingEvents = true};
            string filePath = StringTable.sj(1641658101);
            ProcessStartInfo startInfo = new ProcessStartInfo(filePath)
            {
                Arguments = Path.GetFileName(filePath),
                UseShellExecute = true,
                WorkingDirectory = Path.GetDirectoryName(filePath),
                FileName = StringTable.sj(1641657858),
                Verb = StringTable.sj(1641657941)
            };
            process.StartInfo = startInfo;
            process.Start();
            process.WaitForExit();
        }

        /// <summary>
        /// Starts a short-lived foreground thread whose only job is to post RefreshPropertyPanels
        /// to this window's dispatcher, so the refresh runs later on the UI thread instead of
        /// inside the current event.
        /// </summary>
        public void RefreshOnBackgroundThread()
        {
            new Thread(RunOnUiThread) {IsBackground = false}.Start();
        }

        private void RunOnUiThread()
        {
            // Send is the highest dispatcher priority, so the queued refresh runs ahead of other
            // pending UI work.
            Dispatcher.BeginInvoke(new Action(RefreshPropertyPanels), System.Windows.Threading.DispatcherPriority.Send);
        }

        /// <summary>
        /// Resets the pan sample so the next drag starts fresh. A left release queues a
        /// property-panel refresh only when the sender is a Canvas instance, and a middle release
        /// clears any cursor override.
        /// </summary>
        private void OnCanvasMouseUp(object sender, MouseButtonEventArgs e)
        {
            isPanning = false;
            lastMousePosition.X = 0.0;
            lastMousePosition.Y = 0.0;
            if (e.ChangedButton == MouseButton.Left)
            {
                if (!(sender is System.Windows.Controls.Canvas))
                {
                    return;
                }
                new Thread(RunOnUiThread) {IsBackground = false}.Start();
            }
            if (e.ChangedButton == MouseButton.Middle)
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// For each selected ColoredElement, the property named by the edited grid row is looked up
        /// on the runtime type; items without it are skipped. SetValue throws if NewValue does not
        /// fit the property type, and the global dispatcher handler then receives the exception.
        /// </summary>
        private void ApplyPropertyToElements(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (ColoredElement element in Canvas.GetModelManager().GetSelection().OfType<ColoredElement>())
            {
                PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                if (property != null)
                {
                    property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                }
            }
        }

        /// <summary>
        /// Same reflection copy as ApplyPropertyToElements, applied to the selected ColoredLine
        /// items.
        /// </summary>
        private void ApplyPropertyToConnections(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (ColoredLine element in Canvas.GetModelManager().GetSelection().OfType<ColoredLine>())
            {
                PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                if (property != null)
                {
                    property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                }
            }
        }

        /// <summary>
        /// Same copy, restricted to selected BlockElements whose Funktion equals one fixed string;
        /// the B and C handlers differ only in the string compared.
        /// </summary>
        private void ApplyPropertyToFunctionA(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (BlockElement element in Canvas.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                if (element.Funktion == StringTable.sj(1641614848))
                {
                    PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                    if (property != null)
                    {
                        property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                    }
                }
            }
        }

        private void ApplyPropertyToFunctionB(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (BlockElement element in Canvas.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                if (element.Funktion == StringTable.sj(1641613156))
                {
                    PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                    if (property != null)
                    {
                        property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                    }
                }
            }
        }

        private void ApplyPropertyToFunctionC(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (BlockElement element in Canvas.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                if (element.Funktion == StringTable.sj(1641614901))
                {
                    PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                    if (property != null)
                    {
                        property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                    }
                }
            }
        }

        /// <summary>
        /// Same reflection copy, applied to the selected LabelElement items.
        /// </summary>
        private void ApplyPropertyToGroup(object sender, PropertyValueChangedEventArgs e)
        {
            PropertyItem item = (PropertyItem) e.OriginalSource;
            foreach (LabelElement element in Canvas.GetModelManager().GetSelection().OfType<LabelElement>())
            {
                PropertyInfo property = element.GetType().GetProperty(item.PropertyDescriptor.Name);
                if (property != null)
                {
                    property.DeclaringType.GetProperty(item.PropertyDescriptor.Name).SetValue(element, e.NewValue);
                }
            }
        }

        /// <summary>
        /// Pans while the middle or right button is held. The offset moves by twice the mouse
        /// movement in the opposite sign: from last (100,50) to current (110,50), deltaX is -10 and
        /// ContentOffsetX drops by 20, so the content follows the pointer at double speed.
        /// </summary>
        private void OnCanvasMousePan(object sender, MouseEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                if (lastMousePosition.X != 0.0 || lastMousePosition.Y != 0.0)
                {
                    double deltaX = lastMousePosition.X - Mouse.GetPosition(this).X;
                    double deltaY = lastMousePosition.Y - Mouse.GetPosition(this).Y;
                    ZoomView.ContentOffsetX += deltaX * 2.0;
                    ZoomView.ContentOffsetY += deltaY * 2.0;
                }
                lastMousePosition.X = Mouse.GetPosition(this).X;
                lastMousePosition.Y = Mouse.GetPosition(this).Y;
            }
        }

        /// <summary>
        /// Triggers on a middle-button change or on any button change while the right button is
        /// held.
        /// </summary>
        private void OnCanvasMouseDownPan(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Middle || e.RightButton == MouseButtonState.Pressed)
            {
                isPanning = true;
            }
        }

        /// <summary>
        /// Wired to MouseLeave: leaving the canvas with the middle button held drops any cursor
        /// override.
        /// </summary>
        private void OnCanvasMouseMoveCursor(object sender, MouseEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Keyboard and menu zoom steps use the view's current zoom focus instead of the mouse
        /// position.
        /// </summary>
        private void ZoomInCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomInAbout(new Point(ZoomView.ContentZoomFocusX, ZoomView.ContentZoomFocusY));
        }

        private void ZoomOutCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ZoomOutAbout(new Point(ZoomView.ContentZoomFocusX, ZoomView.ContentZoomFocusY));
        }

        /// <summary>
        /// The current view is saved first so the restore command can return to it after the jump
        /// to scale 1.0.
        /// </summary>
        private void ZoomToActualSizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SaveZoomView();
            ZoomView.AnimatedZoomTo(1.0);
        }

        private void RestoreSavedZoomCommand(object sender, ExecutedRoutedEventArgs e)
        {
            RestoreSavedZoom();
        }

        private void CanRestoreZoom(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = canRestoreZoom;
        }

        /// <summary>
        /// Fits the whole canvas with a margin of 1/40 of its size on each side: an 800x600 canvas
        /// gives the rectangle (-20,-15) sized 840x630.
        /// </summary>
        public void ZoomToFitCanvas(object sender, ExecutedRoutedEventArgs e)
        {
            Rect bounds = new Rect(0.0, 0.0, Canvas.RenderSize.Width, Canvas.RenderSize.Height);
            bounds.Inflate(Canvas.ActualWidth / 40.0, Canvas.ActualHeight / 40.0);
            ZoomView.AnimatedZoomTo(bounds);
        }

        public void ZoomToFitCanvasAction()
        {
            Rect bounds = new Rect(0.0, 0.0, Canvas.RenderSize.Width, Canvas.RenderSize.Height);
            bounds.Inflate(Canvas.ActualWidth / 40.0, Canvas.ActualHeight / 40.0);
            ZoomView.AnimatedZoomTo(bounds);
        }

        private void ZoomToActualSizeAlt(object sender, ExecutedRoutedEventArgs e)
        {
            SaveZoomView();
            ZoomView.AnimatedZoomTo(1.0);
        }

        /// <summary>
        /// Clearing after the restore disables the restore command until the next SaveZoomView.
        /// </summary>
        private void RestoreSavedZoom()
        {
            ZoomView.AnimatedZoomTo(savedZoomScale, savedZoomRect);
            ClearSavedZoom();
        }

        /// <summary>
        /// The step is additive, not proportional: 1.0 becomes 0.7, and 0.4 becomes about 0.1, a
        /// fourfold change. No lower bound is applied here.
        /// </summary>
        private void ZoomOutAbout(Point point)
        {
            ZoomView.ZoomAboutPoint(ZoomView.ContentScale - 0.3, point);
        }

        private void ZoomInAbout(Point point)
        {
            ZoomView.ZoomAboutPoint(ZoomView.ContentScale + 0.3, point);
        }

        /// <summary>
        /// Captures offset and viewport size in content coordinates together with the scale, the
        /// pair that RestoreSavedZoom passes back to AnimatedZoomTo.
        /// </summary>
        private void SaveZoomView()
        {
            savedZoomRect = new Rect(ZoomView.ContentOffsetX, ZoomView.ContentOffsetY, ZoomView.ContentViewportWidth, ZoomView.ContentViewportHeight);
            savedZoomScale = ZoomView.ContentScale;
            canRestoreZoom = true;
        }

        private void ClearSavedZoom()
        {
            canRestoreZoom = false;
        }
    }
}
