using System.Windows;

namespace App.Export
{
    /// <summary>
    /// What can be selected on the canvas, elements as well as connections: with its
    /// rank for the layer order and itself as UIElement.
    /// </summary>
    public interface ICanvasItem : ISelectable
    {
        int Order { get; }

        UIElement UIElement { get; }
    }
}
