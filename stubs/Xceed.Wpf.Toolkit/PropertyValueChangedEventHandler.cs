// Stand-in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventHandler.
namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
}
