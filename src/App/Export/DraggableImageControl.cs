/*
 * A content control that shows an image and starts a copy drag-and-drop when the mouse moves with
 * the left button held. The press point is recorded on preview mouse-down and cleared on any move
 * without the left button. As a result, a drag starts only on a move that follows a press. The
 * dragged payload is a DragObject carrying the PfadXml value, while the other dependency
 * properties only hold data for templates and bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DiagramDesigner;

namespace App.Export
{
	public sealed class DraggableImageControl : ContentControl
	{
		private Point? dragStartPoint;

		public static DependencyProperty ImagePathProperty;

		public static DependencyProperty ImgSourceProperty;

		public static DependencyProperty PfadXmlProperty;

		public static DependencyProperty ToolTipTextProperty;

		/// <summary>
		/// Bildpfad
		/// </summary>
		public string IMG
		{
			get
			{
				return (string)GetValue(ImagePathProperty);
			}
			set
			{
				SetValue(ImagePathProperty, value);
			}
		}

		/// <summary>
		/// Bildquelle
		/// </summary>
		public ImageSource ImgSource
		{
			get
			{
				return (ImageSource)GetValue(ImgSourceProperty);
			}
			set
			{
				SetValue(ImgSourceProperty, value);
			}
		}

		/// <summary>
		/// Das Pfad das beim ziehen des Icons zu Map Dragdrop zugewiesen wird
		/// </summary>
		public string PfadXml
		{
			get
			{
				return (string)GetValue(PfadXmlProperty);
			}
			set
			{
				SetValue(PfadXmlProperty, value);
			}
		}

		/// <summary>
		/// Der Text des Tootips
		/// </summary>
		public string ToolTipText
		{
			get
			{
				return (string)GetValue(ToolTipTextProperty);
			}
			set
			{
				SetValue(ToolTipTextProperty, value);
			}
		}

		/// <summary>
		/// Registers the four dependency properties and points the default style key at this type,
		/// so WPF looks up the theme style defined for this class.
		/// </summary>
		static DraggableImageControl()
		{
			ImagePathProperty = DependencyProperty.Register(StringTable.sj(1641622806), typeof(string), typeof(DraggableImageControl));
			ImgSourceProperty = DependencyProperty.Register(StringTable.sj(1641656527), typeof(ImageSource), typeof(DraggableImageControl));
			PfadXmlProperty = DependencyProperty.Register(StringTable.sj(1641656575), typeof(string), typeof(DraggableImageControl));
			ToolTipTextProperty = DependencyProperty.Register(StringTable.sj(1641656557), typeof(string), typeof(DraggableImageControl));
			System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DraggableImageControl), new FrameworkPropertyMetadata(typeof(DraggableImageControl)));
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);
			// Recorded on a press of any button. OnMouseMove checks only the left button before
			// starting a drag.
			dragStartPoint = new Point?(e.GetPosition(this));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.LeftButton != MouseButtonState.Pressed)
			{
				dragStartPoint = null;
			}
			// No distance threshold is applied, so the first move with the left button down starts
			// the drag. DoDragDrop blocks until the drop operation ends.
			if (dragStartPoint.HasValue)
			{
				DragObject dragObject = new DragObject();
				dragObject.pfadXml = PfadXml;
				DragDrop.DoDragDrop(this, dragObject, DragDropEffects.Copy);
				e.Handled = true;
			}
		}
	}
}
