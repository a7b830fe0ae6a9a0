// Stand-in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyValueChangedEventArgs: the edited
// PropertyItem is the OriginalSource, with the value before and after.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyValueChangedEventArgs : RoutedEventArgs
    {
        public PropertyValueChangedEventArgs(RoutedEvent routedEvent, object source, object oldValue, object newValue)
            : base(routedEvent, source)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((PropertyValueChangedEventHandler) genericHandler)(genericTarget, this);
        }
    }
}
