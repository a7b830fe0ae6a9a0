using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace App.Export
{
    /// <summary>
    /// Handlers of the commands that the constructor binds and that are in no other part:
    /// clipboard, delete, print, zoom, lock, undo, file rule.
    /// </summary>
    public sealed partial class DiagramCanvas : Canvas
    {
        private void CopySelection(object sender, ExecutedRoutedEventArgs e)
        {
            CopyDiagramToClipboard();
        }

        private void CanCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetModelManager().GetSelection().Count > 0;
        }

        /// <summary>
        /// Cut: copy, then delete the selection.
        /// </summary>
        private void CutSelection(object sender, ExecutedRoutedEventArgs e)
        {
            CopyDiagramToClipboard();
            RemoveDiagramElements();
        }

        private void CanCut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetModelManager().GetSelection().Count > 0;
        }

        /// <summary>
        /// Pastes the clipboard content with new IDs at the mouse position.
        /// </summary>
        private void PasteSelection(object sender, ExecutedRoutedEventArgs e)
        {
            XElement root = PasteFromClipboard();
            if (root != null)
            {
                InsertTemplate(null, root, Mouse.GetPosition(this));
            }
        }

        private void CanPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Clipboard.ContainsData(DataFormats.Xaml);
        }

        private void DeleteSelection(object sender, ExecutedRoutedEventArgs e)
        {
            RemoveDiagramElements();
        }

        private void CanDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetModelManager().GetSelection().Count > 0;
        }

        private void PrintDiagram(object sender, ExecutedRoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                GetModelManager().ClearSelection();
                dialog.PrintVisual(this, fileName);
            }
        }

        /// <summary>
        /// The commands to rotate, connect and reorder apply as soon as something is on the canvas.
        /// </summary>
        private void CanTransform(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Children.Count > 0;
        }

        /// <summary>
        /// Rotates the selected symbol 90 degrees to the left, i.e. three times to the right.
        /// </summary>
        private void RotateLeft(object sender, ExecutedRoutedEventArgs e)
        {
            EnsureTransformGroups();
            RotateSelectedItem();
            RotateSelectedItem();
            RotateSelectedItem();
            e.Handled = true;
        }

        /// <summary>
        /// After layout, moves all connections to the current position of their ports.
        /// </summary>
        private void ConnectItems(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateLayout();
            foreach (ApparatusSymbol symbol in Children.OfType<ApparatusSymbol>())
            {
                symbol.RefreshPath();
            }
            foreach (ConnectorPath path in Children.OfType<ConnectorPath>())
            {
                path.RedrawConnection();
            }
        }

        private double GetZoom()
        {
            ScaleTransform scale = LayoutTransform as ScaleTransform;
            return scale != null ? scale.ScaleX : 1.0;
        }

        private void ZoomIn(object sender, ExecutedRoutedEventArgs e)
        {
            LayoutTransform = new ScaleTransform(GetZoom() * 1.25, GetZoom() * 1.25);
        }

        private void CanZoomIn(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetZoom() < 8.0;
        }

        private void ZoomOut(object sender, ExecutedRoutedEventArgs e)
        {
            LayoutTransform = new ScaleTransform(GetZoom() / 1.25, GetZoom() / 1.25);
        }

        private void CanZoomOut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetZoom() > 0.125;
        }

        /// <summary>
        /// Shows or hides the grid of the grid areas.
        /// </summary>
        private void ToggleToolbox(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (RasterContainer raster in Children.OfType<RasterContainer>())
            {
                raster.Raster = raster.Raster == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Locks the selected elements against the mouse (selecting, dragging) or unlocks locked
        /// ones.
        /// </summary>
        private void LockSelection(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (DiagramElement element in GetModelManager().GetSelectedItems().OfType<DiagramElement>())
            {
                element.IsHitTestVisible = !element.IsHitTestVisible;
            }
            GetModelManager().ClearSelection();
        }

        /// <summary>
        /// Undoes the last recorded change (snapshot).
        /// </summary>
        private void UndoLastChange(object sender, ExecutedRoutedEventArgs e)
        {
            GetBindingRegistry().ApplyValues();
        }

        private void CanUndo(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetBindingRegistry().HasSnapshots();
        }

        /// <summary>
        /// Edits the file rule (F_*) of the selected block in ProfileEditWindow.
        /// </summary>
        private void EditFileAction(object sender, ExecutedRoutedEventArgs e)
        {
            BlockElement block = GetModelManager().GetSelection().OfType<BlockElement>().FirstOrDefault();
            if (block == null)
            {
                return;
            }
            FileAction action = new FileAction();
            action.Name = block.F_Name;
            action.Beschreibung = block.F_Beschreibung;
            action.Pfad = block.F_Pfad;
            action.Funktion = block.F_Funktion;
            action.DateiNameErsetzen = block.F_DateiNameErsetzen;
            action.DateiNameAnfuegen = block.F_DateiNameAnfuegen;
            action.SetInsertElements(block.F_ElementeEinsetzen);
            action.SetFileType(block.F_DateiTyp);
            new ProfileEditWindow(ref action).ShowDialog();
            block.F_Name = action.Name;
            block.F_Beschreibung = action.Beschreibung;
            block.F_Pfad = action.Pfad;
            block.F_Funktion = action.Funktion;
            block.F_DateiNameErsetzen = action.DateiNameErsetzen;
            block.F_DateiNameAnfuegen = action.DateiNameAnfuegen;
            block.F_ElementeEinsetzen = action.GetInsertElements();
            block.F_DateiTyp = action.GetFileType();
        }
    }
}
