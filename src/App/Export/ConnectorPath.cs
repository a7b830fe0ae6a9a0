/*
 * Draws a thin gray straight line from a block element to a canvas child on a WPF canvas. Setting
 * Source or Sink moves the PropertyChanged subscription from the old endpoint to the new one and
 * recomputes the line. Property changes on either endpoint and the Loaded event also trigger a
 * recompute. RedrawConnection builds a PathGeometry and assigns it through the PathGeometry
 * property, which raises PropertyChanged and invalidates rendering. OnRender then strokes the
 * stored geometry.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
	/// <summary>
	/// Stellt eine Verbindung zwischen zwei Elementen her
	/// </summary>
	public sealed class ConnectorPath : Control, INotifyPropertyChanged
	{
		private Guid id;

		private BlockElement source;

		private CanvasChild sink;

		private PathGeometry pathGeometry;

		public Guid ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Ausgangselement der Verbindung
		/// </summary>
		public BlockElement Source
		{
			get
			{
				return source;
			}
			set
			{
				// Unsubscribing before reassigning stops the old endpoint from redrawing this
				// connector after it has been replaced.
				if (source != value)
				{
					if (source != null)
					{
						source.PropertyChanged -= new PropertyChangedEventHandler(OnEndpointPropertyChanged);
					}
					source = value;
					if (source != null)
					{
						source.PropertyChanged += new PropertyChangedEventHandler(OnEndpointPropertyChanged);
					}
					RedrawConnection();
				}
			}
		}

		/// <summary>
		/// Endelement der Verbindung
		/// </summary>
		public CanvasChild Sink
		{
			get
			{
				return sink;
			}
			set
			{
				if (sink != value)
				{
					if (sink != null)
					{
						sink.PropertyChanged -= new PropertyChangedEventHandler(OnEndpointPropertyChanged);
					}
					sink = value;
					if (sink != null)
					{
						sink.PropertyChanged += new PropertyChangedEventHandler(OnEndpointPropertyChanged);
					}
					RedrawConnection();
				}
			}
		}

		/// <summary>
		/// ID of the source element (block) of the connection
		/// </summary>
		public Guid VonConnectorId
		{
			get
			{
				return source != null ? source.ID : Guid.Empty;
			}
		}

		public PathGeometry PathGeometry
		{
			get
			{
				return pathGeometry;
			}
			set
			{
				if (pathGeometry != value)
				{
					pathGeometry = value;
					OnPropertyChanged(StringTable.sj(1641612276));
					InvalidateVisual();
				}
			}
		}

		public ConnectorPath(BlockElement sourceElement, CanvasChild sinkElement)
		{
			ID = Guid.NewGuid();
			Source = sourceElement;
			Sink = sinkElement;
			base.Loaded += OnLoaded;
		}

		/// <summary>
		/// Redraws the line whenever either endpoint reports a property change, so the connector
		/// follows moves and resizes.
		/// </summary>
		private void OnEndpointPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals(StringTable.sj(1641611502)))
			{
				RedrawConnection();
			}
			RedrawConnection();
		}

		public void RedrawConnection()
		{
			// Nothing is drawn until both ends are set, and the previously stored geometry stays
			// as it is.
			if (Source != null && Sink != null)
			{
				double num = 0.0;
				double num2 = 0.0;
				num = Canvas.GetLeft(Source);
				num2 = Canvas.GetTop(Source);
				double num3 = Source.ActualHeight;
				double num4 = Source.ActualWidth;
				num3 /= 2.0;
				num4 /= 2.0;
				// The line starts at the centre of the source. With Left 100, Top 40, width 80 and
				// height 30, the start point is (140, 55).
				Point startPoint = new Point(num + num4, num2 + num3);
				num = Canvas.GetLeft(Sink);
				num2 = Canvas.GetTop(Sink);
				// The end point is a fixed 5 units right of and below the sink's top-left corner,
				// not its centre. Canvas.GetLeft and GetTop return NaN when the attached value was
				// never set.
				Point point = new Point(num + 5.0, num2 + 5.0);
				PathFigure pathFigure = new PathFigure();
				pathFigure.StartPoint = startPoint;
				LineSegment lineSegment = new LineSegment();
				lineSegment.Point = point;
				PathSegmentCollection segments = new PathSegmentCollection();
				segments.Add(lineSegment);
				pathFigure.Segments = segments;
				PathGeometry pathGeometry = new PathGeometry();
				pathGeometry.Figures.Add(pathFigure);
				// Giving the connector the sink's z-index puts it on the same layer as the sink.
				Panel.SetZIndex(this, Panel.GetZIndex(Sink));
				// Assigning through the property rather than the field raises the change
				// notification and schedules OnRender.
				PathGeometry = pathGeometry;
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			RedrawConnection();
		}

		/// <summary>
		/// Draws the connection line to the marker.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			if (pathGeometry != null)
			{
				// The null brush means the geometry is only stroked with a 0.5-wide gray pen and
				// never filled.
				drawingContext.DrawGeometry(null, new Pen(Brushes.Gray, 0.5), pathGeometry);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Proertychangedevent on propertyName
		/// </summary>
		/// <param name="propertyName">Name of the changed property</param>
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
