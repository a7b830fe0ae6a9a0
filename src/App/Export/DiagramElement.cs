using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Common base of all elements on the canvas (blocks, markers, points,
    /// function groups, housings). Carries ID, group membership, selection and position.
    /// </summary>
    public class DiagramElement : ContentControl, ICanvasItem, IHierarchyItem, INotifyPropertyChanged
    {
        private Guid id;

        private Guid parentID;

        private bool isGroup;

        private bool isSelected;

        private Point position;

        /// <summary>
        /// Template that a symbol (content) brings for its connector frame.
        /// </summary>
        public static readonly DependencyProperty ConnectorDecoratorTemplateProperty = DependencyProperty.RegisterAttached("ConnectorDecoratorTemplate", typeof(ControlTemplate), typeof(DiagramElement));

        /// <summary>
        /// Template that a symbol (content) brings for its drag thumb.
        /// </summary>
        public static readonly DependencyProperty DragThumbTemplateProperty = DependencyProperty.RegisterAttached("DragThumbTemplate", typeof(ControlTemplate), typeof(DiagramElement));

        /// <summary>
        /// Base template of all elements: drag thumb (SnapThumb) below the content, above it the
        /// connector frame and the two port bars. The parts carry the names under
        /// which DiagramCanvas looks for them. The bars are empty here; the elements bring their
        /// ports (WithContact, PortXaml). contentAttributes go on the content.
        /// </summary>
        private static readonly ControlTemplate DefaultTemplate = CreateTemplate(string.Empty, string.Empty, string.Empty);

        protected static ControlTemplate CreateTemplate(string leftPorts, string rightPorts, string contentAttributes)
        {
            return (ControlTemplate)XamlReader.Parse(
                "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:s='clr-namespace:App.Export;assembly=App' TargetType='ContentControl'>" +
                "<Grid DataContext='{Binding RelativeSource={RelativeSource TemplatedParent}}'>" +
                "<s:SnapThumb x:Name='PART_DragThumb' Cursor='SizeAll'><s:SnapThumb.Template><ControlTemplate TargetType='s:SnapThumb'><Rectangle Fill='Transparent'/></ControlTemplate></s:SnapThumb.Template></s:SnapThumb>" +
                "<ContentPresenter Content='{TemplateBinding Content}' IsHitTestVisible='False'" + contentAttributes + "/>" +
                "<Control x:Name='PART_ConnectorDecorator'/>" +
                "<Control x:Name='PART_LeftConnectorsGrid'><Control.Template><ControlTemplate><Grid>" + leftPorts + "</Grid></ControlTemplate></Control.Template></Control>" +
                "<Control x:Name='PART_RightConnectorsGrid'><Control.Template><ControlTemplate><Grid>" + rightPorts + "</Grid></ControlTemplate></Control.Template></Control>" +
                "</Grid></ControlTemplate>");
        }

        /// <summary>
        /// Base template with a wire port (ContactRef) in the left bar
        /// (FindPortControl, FindPortControlOnHousing).
        /// </summary>
        protected static ControlTemplate WithContact(int key)
        {
            return CreateTemplate(PortXaml("ContactRef", key, string.Empty), string.Empty, string.Empty);
        }

        /// <summary>
        /// A port of type type (ContactRef, ConnectorPort, ConnectionPoint). It is named like the
        /// key under which DiagramCanvas looks for it and saves it, and sits on the side that
        /// the alignment converters give this name.
        /// </summary>
        protected static string PortXaml(string type, int key, string attributes)
        {
            string name = StringTable.Get(key);
            object horizontal = new AlignmentConverter().Convert(name, typeof(HorizontalAlignment), null, CultureInfo.InvariantCulture);
            object vertical = new VerticalAlignmentConverter().Convert(name, typeof(VerticalAlignment), null, CultureInfo.InvariantCulture);
            return "<s:" + type + " x:Name='" + name + "' Width='8' Height='8' HorizontalAlignment='" + horizontal + "' VerticalAlignment='" + vertical + "'" + attributes + "/>";
        }

        public static ControlTemplate GetConnectorDecoratorTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(ConnectorDecoratorTemplateProperty);
        }

        public static ControlTemplate DragThumbTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(DragThumbTemplateProperty);
        }

        public DiagramElement(Guid id)
        {
            this.id = id;
            // As a local value, so the template wins over the theme style for ContentControl.
            Template = DefaultTemplate;
        }

        /// <summary>
        /// Without an ID the element gets a new one.
        /// </summary>
        public DiagramElement()
            : this(Guid.NewGuid())
        {
        }

        public Guid ID
        {
            get { return id; }
        }

        public Guid GetId()
        {
            return id;
        }

        /// <summary>
        /// Guid.Empty means: the element belongs to no group.
        /// </summary>
        public Guid ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }

        public bool IsGroup
        {
            get { return isGroup; }
            set { isGroup = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Position on the canvas; kept alongside Canvas.Left/Top so that
        /// connections (ConnectorPath) are redrawn.
        /// </summary>
        public Point Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// Rank for the layer order of the selection: the Z-index of the element.
        /// </summary>
        public int Order
        {
            get { return Panel.GetZIndex(this); }
        }

        public UIElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Selection by click: Ctrl or Shift toggles, otherwise only this element
        /// is selected.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            SelectOnClick(this, this);
            e.Handled = false;
        }

        /// <summary>
        /// Click selection for elements and connections: only directly on the canvas; Ctrl or
        /// Shift toggles item, otherwise only item is selected. Then element has the focus.
        /// </summary>
        internal static void SelectOnClick(UIElement element, ISelectable item)
        {
            DiagramCanvas canvas = VisualTreeHelper.GetParent(element) as DiagramCanvas;
            if (canvas != null)
            {
                if ((Keyboard.Modifiers & (ModifierKeys.Shift | ModifierKeys.Control)) != ModifierKeys.None)
                {
                    if (item.IsSelected)
                    {
                        canvas.GetModelManager().RemoveFromSelection(item);
                    }
                    else
                    {
                        canvas.GetModelManager().AddToSelection(item);
                    }
                }
                else if (!item.IsSelected)
                {
                    canvas.GetModelManager().SelectItem(item);
                }
                element.Focus();
            }
        }

        /// <summary>
        /// Selected elements get a dashed frame.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (isSelected)
            {
                Pen pen = new Pen(Brushes.DodgerBlue, 1.0);
                pen.DashStyle = DashStyles.Dash;
                drawingContext.DrawRectangle(null, pen, new Rect(-2, -2, ActualWidth + 4, ActualHeight + 4));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
