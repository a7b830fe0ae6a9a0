/*
 * Holds the state of an interactive diagram surface built on a WPF Canvas and wires it to
 * commands, keyboard gestures and a content-changed callback list. The constructor binds both the
 * built-in application commands and the class's own static routed commands to instance handlers,
 * so either command object can reach the same method. Per-instance fields hold pointer positions,
 * in-progress shapes, tool flags and record lists, while the command objects are static and shared
 * by every canvas. The stroke color also serves as the canvas background, and callers subscribe to
 * content changes through lock-free add and remove methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using Microsoft.Win32;

namespace App.Export {
	public sealed partial class DiagramCanvas : Canvas {

		// Event declaration
		private Action contentChanged;

		// Fields
		private string NodeStyleName = string.Empty;
		private string LinkStyleName = string.Empty;
		private string fileName = string.Empty;
		private string guidText = string.Empty;
		private string layoutKind = string.Empty;
		private string DatabasePath = string.Empty;
		/// <summary>
		/// Opaque color (alpha 255) with red, green and blue all 51, a dark grey; the constructor
		/// pushes it into Background through SetStrokeColor.
		/// </summary>
		private Color strokeColor = Color.FromArgb(255, 51, 51, 51);
		private TemplateToken bmkFormatter = new TemplateToken();
		/// <summary>
		/// Nullable so that having no drag origin can be told apart from a drag that started at (0,
		/// 0).
		/// </summary>
		private Nullable<Point> DragStartPoint;
		private List<Cable> cables = new List<Cable>();
		private List<DataPoint> dataPoints = new List<DataPoint>();
		private List<Article> ProductRecords = new List<Article>();
		private List<AdditionalArticle> ProductVariants = new List<AdditionalArticle>();
		private List<CounterRecord> CounterRecords = new List<CounterRecord>();
		private List<DocumentItem> FileRules = new List<DocumentItem>();
		private List<CategoryRecord> notes = new List<CategoryRecord>();
		private DiagramModel activeTool;
		/// <summary>
		/// Readonly, so the same timer and the single Tick subscription made in the constructor
		/// last as long as the canvas; a new DispatcherTimer starts out stopped.
		/// </summary>
		private readonly DispatcherTimer clickTimer = new DispatcherTimer();
		private CanvasStateTracker bindings;
		private bool isDragging;
		private bool ellipseToolActive;
		private bool isConnecting;
		private bool isDrawingPolyline;
		private bool isDrawingPolygon;
		private bool frameToolActive;
		private Point pressPoint;
		private Point currentPoint;
		private Point endPoint;
		/// <summary>
		/// Each shape field refers to the element a drawing tool is working on and stays null until
		/// assigned.
		/// </summary>
		private Line lineShape;
		private Polygon polygonShape;
		private Ellipse ellipseShape;
		private Rectangle rectangleShape;
		private Polyline polylineShape;
		private Rectangle frameShape;

		// Commands
		public static RoutedCommand ZoomInCommand = new RoutedCommand();
		/// <summary>
		/// These static commands are shared by every DiagramCanvas; each instance attaches its own
		/// handlers to them in the constructor, and the handler a command runs is decided there,
		/// not by the command's name.
		/// </summary>
		public static RoutedCommand ZoomOutCommand = new RoutedCommand();
		public static RoutedCommand RotateLeftCommand = new RoutedCommand();
		public static RoutedCommand ConnectCommand = new RoutedCommand();
		public static RoutedCommand ActivateCommand = new RoutedCommand();
		public static RoutedCommand AddLabelCommand = new RoutedCommand();
		public static RoutedCommand AddArrowCommand = new RoutedCommand();
		public static RoutedCommand AlignRightCommand = new RoutedCommand();
		public static RoutedCommand AddEndCommand = new RoutedCommand();
		public static RoutedCommand AlignBottomCommand = new RoutedCommand();
		public static RoutedCommand AddAnchorCommand = new RoutedCommand();
		public static RoutedCommand UngroupCommand = new RoutedCommand();
		public static RoutedCommand BringToFrontCommand = new RoutedCommand();
		public static RoutedCommand SendToBackCommand = new RoutedCommand();
		public static RoutedCommand SelectAllCommand = new RoutedCommand();
		public static RoutedCommand ItemCommand = new RoutedCommand();
		public static RoutedCommand ToggleSnapCommand = new RoutedCommand();
		public static RoutedCommand PreviewCommand = new RoutedCommand();
		public static RoutedCommand CableCommand = new RoutedCommand();
		public static RoutedCommand DeleteCommand = new RoutedCommand();
		public static RoutedCommand DuplicateCommand = new RoutedCommand();
		public static RoutedCommand ExportCommand = new RoutedCommand();
		public static RoutedCommand LockCommand = new RoutedCommand();
		public static RoutedCommand MoveBackwardCommand = new RoutedCommand();
		public static RoutedCommand ResetViewCommand = new RoutedCommand();
		public static RoutedCommand ExportPdfCommand = new RoutedCommand();
		public static RoutedCommand ExportSvgCommand = new RoutedCommand();
		public static RoutedCommand ExportPngCommand = new RoutedCommand();
		public static RoutedCommand ImportCommand = new RoutedCommand();
		public static RoutedCommand PrintPreviewCommand = new RoutedCommand();
		public static RoutedCommand ShowPropertiesCommand = new RoutedCommand();
		public static RoutedCommand NewCommand = new RoutedCommand();
		public static RoutedCommand OpenCommand = new RoutedCommand();
		public static RoutedCommand PrintCommand = new RoutedCommand();
		public static RoutedCommand CutCommand = new RoutedCommand();
		public static RoutedCommand CopyCommand = new RoutedCommand();
		public static RoutedCommand PasteCommand = new RoutedCommand();
		public static RoutedCommand ClearCommand = new RoutedCommand();
		public static RoutedCommand GroupCommand = new RoutedCommand();
		public static RoutedCommand ToggleToolboxCommand = new RoutedCommand();
		public static RoutedCommand UndoCommand = new RoutedCommand();
		public static RoutedCommand NudgeUpCommand = new RoutedCommand();
		public static RoutedCommand NudgeDownCommand = new RoutedCommand();
		public static RoutedCommand NudgeRightCommand = new RoutedCommand();
		public static RoutedCommand NudgeLeftCommand = new RoutedCommand();
		public static RoutedCommand FileActionCommand = new RoutedCommand();

		// Dependency properties
		public static readonly DependencyProperty PointMousePositionXProperty = DependencyProperty.Register(StringTable.GetString(1641615161), typeof(int), typeof(DiagramCanvas));
		/// <summary>
		/// Both properties are int-typed and registered without metadata, so each reads 0 until
		/// set; their names come from StringTable lookups rather than literals.
		/// </summary>
		public static readonly DependencyProperty PointMousePositionYProperty = DependencyProperty.Register(StringTable.GetString(1641615142), typeof(int), typeof(DiagramCanvas));

		/// <summary>
		/// Handlers are attached through this element's CommandBindings, so they run only when a
		/// command is routed through this canvas, for example when the canvas or one of its
		/// children is the command target.
		/// </summary>
		public DiagramCanvas() {
			// The built-in application commands and the matching custom commands bound below share
			// handlers, so New and NewCommand both run ClearDiagram, and Cut, Copy and Paste also
			// share their CanExecute checks.
			CommandBindings.Add(new CommandBinding(ApplicationCommands.New, ClearDiagram));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, RebuildDiagram));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, PrintDiagram));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, CutSelection, CanCut));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, CopySelection, CanCopy));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, PasteSelection, CanPaste));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, DeleteSelection, CanDelete));
			CommandBindings.Add(new CommandBinding(NewCommand, ClearDiagram));
			CommandBindings.Add(new CommandBinding(OpenCommand, RebuildDiagram));
			CommandBindings.Add(new CommandBinding(PrintCommand, PrintDiagram));
			CommandBindings.Add(new CommandBinding(CutCommand, CutSelection, CanCut));
			CommandBindings.Add(new CommandBinding(CopyCommand, CopySelection, CanCopy));
			CommandBindings.Add(new CommandBinding(PasteCommand, PasteSelection, CanPaste));
			// A binding with no CanExecute handler is reported executable whenever it is reached,
			// while the others defer to their check methods, for example CanZoomIn for
			// ZoomInCommand.
			CommandBindings.Add(new CommandBinding(GroupCommand, OnApplyCommandExecuted));
			CommandBindings.Add(new CommandBinding(ToggleToolboxCommand, ToggleToolbox));
			CommandBindings.Add(new CommandBinding(ClearCommand, DeleteSelection, CanDelete));
			CommandBindings.Add(new CommandBinding(LockCommand, LockSelection));
			CommandBindings.Add(new CommandBinding(ToggleSnapCommand, ExportGroupedView));
			CommandBindings.Add(new CommandBinding(ItemCommand, ConnectSelected));
			CommandBindings.Add(new CommandBinding(ZoomInCommand, ZoomIn, CanZoomIn));
			CommandBindings.Add(new CommandBinding(ZoomOutCommand, ZoomOut, CanZoomOut));
			CommandBindings.Add(new CommandBinding(RotateLeftCommand, RotateLeft, CanTransform));
			CommandBindings.Add(new CommandBinding(ConnectCommand, ConnectItems, CanTransform));
			CommandBindings.Add(new CommandBinding(ActivateCommand, OnNormalizeZOrder, CanTransform));
			CommandBindings.Add(new CommandBinding(AddLabelCommand, OnBringToFront, CanTransform));
			CommandBindings.Add(new CommandBinding(AddArrowCommand, OnAlignTops, OnCanAlign));
			CommandBindings.Add(new CommandBinding(AlignRightCommand, OnAlignVerticalCenters, OnCanAlign));
			CommandBindings.Add(new CommandBinding(AddEndCommand, OnAlignBottoms, OnCanAlign));
			CommandBindings.Add(new CommandBinding(AlignBottomCommand, OnAlignLefts, OnCanAlign));
			CommandBindings.Add(new CommandBinding(AddAnchorCommand, OnAlignHorizontalCenters, OnCanAlign));
			CommandBindings.Add(new CommandBinding(UngroupCommand, OnAlignRights, OnCanAlign));
			CommandBindings.Add(new CommandBinding(BringToFrontCommand, OnDistributeHorizontally, OnCanDistribute));
			CommandBindings.Add(new CommandBinding(SendToBackCommand, OnDistributeVertically, OnCanDistribute));
			CommandBindings.Add(new CommandBinding(DuplicateCommand, ConfirmReset));
			CommandBindings.Add(new CommandBinding(ExportCommand, ConfirmAndArrangeMarkers));
			CommandBindings.Add(new CommandBinding(SelectAllCommand, OnCommitLayout));
			CommandBindings.Add(new CommandBinding(CableCommand, OnExecuteRotate, CanExecuteSingleItem));
			CommandBindings.Add(new CommandBinding(ResetViewCommand, InsertConnectionPoint));
			CommandBindings.Add(new CommandBinding(ExportPdfCommand, OnCopyRequested));
			CommandBindings.Add(new CommandBinding(ExportSvgCommand, OnPasteRequested));
			CommandBindings.Add(new CommandBinding(ExportPngCommand, OnDeleteRequested));
			CommandBindings.Add(new CommandBinding(ShowPropertiesCommand, InsertLabel));
			CommandBindings.Add(new CommandBinding(MoveBackwardCommand, DuplicateSelected));
			CommandBindings.Add(new CommandBinding(ImportCommand, ImportSvgFromDialog));
			CommandBindings.Add(new CommandBinding(PrintPreviewCommand, ImportImageFromDialog));
			CommandBindings.Add(new CommandBinding(DeleteCommand, DeleteSelection));
			CommandBindings.Add(new CommandBinding(UndoCommand, UndoLastChange, CanUndo));
			CommandBindings.Add(new CommandBinding(NudgeUpCommand, OnNudgeLeft));
			CommandBindings.Add(new CommandBinding(NudgeDownCommand, OnNudgeRight));
			CommandBindings.Add(new CommandBinding(NudgeRightCommand, OnNudgeDown));
			CommandBindings.Add(new CommandBinding(NudgeLeftCommand, OnNudgeUp));
			CommandBindings.Add(new CommandBinding(FileActionCommand, EditFileAction));
			// Gestures go into the static commands' shared InputGestures collections, so pressing
			// Ctrl+A raises SelectAllCommand and this canvas runs whatever handler was bound to it
			// above.
			SelectAllCommand.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Control));
			UndoCommand.InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Control));
			DeleteCommand.InputGestures.Add(new KeyGesture(Key.Delete));
			NudgeUpCommand.InputGestures.Add(new KeyGesture(Key.Up));
			NudgeDownCommand.InputGestures.Add(new KeyGesture(Key.Down));
			NudgeRightCommand.InputGestures.Add(new KeyGesture(Key.Right));
			NudgeLeftCommand.InputGestures.Add(new KeyGesture(Key.Left));
			// Lets the canvas raise drag-and-drop events so that items can be dropped onto it.
			AllowDrop = true;
			// 0.2 seconds gives 200 ms between ticks once the timer is started; each tick calls
			// OnTimerTick.
			clickTimer.Interval = TimeSpan.FromSeconds(0.2);
			clickTimer.Tick += OnTimerTick;
			// Paints the initial background; without it Background would stay null and empty areas
			// of the canvas would not receive mouse hits.
			SetStrokeColor(strokeColor);
		}

		/// <summary>
		/// Returns the stored color, which matches Background only as long as the color is changed
		/// through SetStrokeColor.
		/// </summary>
		public Color GetStrokeColor() {
			return strokeColor;
		}

		/// <summary>
		/// Replaces Background with a new brush on every call instead of changing the old one, so a
		/// brush read from Background earlier keeps the previous color.
		/// </summary>
		public void SetStrokeColor(Color color) {
			strokeColor = color;
			Background = new SolidColorBrush(strokeColor);
		}

		/// <summary>
		/// Adds the handler without a lock. It combines the last seen list with the handler and
		/// stores the result only if the field still holds that list; if another thread swapped in
		/// a different list meanwhile, CompareExchange returns that newer list and the loop retries
		/// with it. Starting from null, Delegate.Combine(null, handler) yields the handler itself.
		/// </summary>
		public void AddContentChanged(Action handler) {
			Action current = contentChanged;
			Action previous;
			do {
				previous = current;
				Action combined = (Action)Delegate.Combine(previous, handler);
				// CompareExchange returns the value the field held before the call; equality with
				// previous means the swap happened and the loop exits.
				current = System.Threading.Interlocked.CompareExchange(ref contentChanged, combined, previous);
			} while (current != previous);
		}

		/// <summary>
		/// Follows the same retry loop as AddContentChanged. Delegate.Remove drops the last
		/// occurrence of the handler from the list, returns the list unchanged when the handler is
		/// absent, and returns null once the last callback is removed.
		/// </summary>
		public void RemoveContentChanged(Action handler) {
			Action current = contentChanged;
			Action previous;
			do {
				previous = current;
				Action remaining = (Action)Delegate.Remove(previous, handler);
				current = System.Threading.Interlocked.CompareExchange(ref contentChanged, remaining, previous);
			} while (current != previous);
		}
	}
}
