using System.Windows;

namespace App.Export
{
    /// <summary>
    /// Was auf der Zeichenfläche ausgewählt werden kann, Elemente wie Verbindungen: mit seinem
    /// Rang für die Ebenenreihenfolge und sich selbst als UIElement.
    /// </summary>
    public interface ICanvasItem : ISelectable
    {
        int Order { get; }

        UIElement UIElement { get; }
    }
}
