using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
    /// <summary>
    /// Aufrufe des Hauptfensters (Tastenkürzel, Druck, Vorlagenbibliothek).
    /// </summary>
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Markierungen und Funktionsgruppen nach den aktuellen Schaltern zeigen und das Layout
        /// abschließen, bevor die Seite gedruckt wird.
        /// </summary>
        public void RefreshLayout()
        {
            UpdateMarkerVisibility();
            UpdateCommandVisibility();
            UpdateLayout();
        }

        /// <summary>
        /// Vertragsseiten werden ebenso aufgefrischt wie Anlagenseiten.
        /// </summary>
        public void RefreshContractLayout()
        {
            RefreshLayout();
        }

        /// <summary>
        /// Taste E: Eigenschaften der Vorlagen in der Auswahl auf die übrigen Blöcke übertragen.
        /// </summary>
        public void EditSelection()
        {
            GroupCommand.Execute(null, this);
        }

        /// <summary>
        /// Strg+B: Anschlüsse der ausgewählten Blöcke ein- oder ausblenden.
        /// </summary>
        public void ToggleSelectionStyle()
        {
            foreach (BlockElement block in GetModelManager().ajm().OfType<BlockElement>())
            {
                block.ConnectorVisibility = block.ConnectorVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Speichert die Auswahl als Vorlage (XML und Bild) in der Bibliothek; das Hauptfenster
        /// liest deren Vorschaubilder danach neu ein.
        /// </summary>
        public void ClearThumbnails()
        {
            ExportDiagram();
        }
    }
}
