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
    /// Handler der Befehle, die der Konstruktor bindet und die in keinem anderen Teil stehen:
    /// Zwischenablage, Löschen, Drucken, Zoom, Sperren, Rückgängig, Dateiregel.
    /// </summary>
    public sealed partial class DiagramCanvas : Canvas
    {
        private void CopySelection(object sender, ExecutedRoutedEventArgs e)
        {
            CopyDiagramToClipboard();
        }

        private void CanCopy(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetModelManager().ajm().Count > 0;
        }

        /// <summary>
        /// Ausschneiden: kopieren, dann die Auswahl löschen.
        /// </summary>
        private void CutSelection(object sender, ExecutedRoutedEventArgs e)
        {
            CopyDiagramToClipboard();
            RemoveDiagramElements();
        }

        private void CanCut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = GetModelManager().ajm().Count > 0;
        }

        /// <summary>
        /// Fügt den Inhalt der Zwischenablage mit neuen IDs an der Mausposition ein.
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
            e.CanExecute = GetModelManager().ajm().Count > 0;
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
        /// Die Befehle zum Drehen, Verbinden und Umordnen gelten, sobald etwas auf der Fläche liegt.
        /// </summary>
        private void CanTransform(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Children.Count > 0;
        }

        /// <summary>
        /// Dreht das ausgewählte Symbol um 90 Grad nach links, also dreimal nach rechts.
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
        /// Zieht alle Verbindungen nach dem Layout an die aktuelle Lage ihrer Anschlüsse.
        /// </summary>
        private void ConnectItems(object sender, ExecutedRoutedEventArgs e)
        {
            UpdateLayout();
            foreach (ApparatusSymbol symbol in Children.OfType<ApparatusSymbol>())
            {
                symbol.eqz();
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
        /// Blendet das Raster der Rasterflächen ein oder aus.
        /// </summary>
        private void ToggleToolbox(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (RasterContainer raster in Children.OfType<RasterContainer>())
            {
                raster.Raster = raster.Raster == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Sperrt die ausgewählten Elemente gegen Maus (Auswählen, Ziehen) oder gibt gesperrte
        /// wieder frei.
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
        /// Nimmt die letzte protokollierte Änderung (Schnappschuss) zurück.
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
        /// Bearbeitet die Dateiregel (F_*) des ausgewählten Blocks in ProfileEditWindow.
        /// </summary>
        private void EditFileAction(object sender, ExecutedRoutedEventArgs e)
        {
            BlockElement block = GetModelManager().ajm().OfType<BlockElement>().FirstOrDefault();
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
