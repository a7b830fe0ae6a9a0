/*
 * Turns mouse presses on the diagram canvas into drawn shapes, and sizes the canvas to fit its
 * children. Each tool follows the same steps. The first press snaps the point to the GridSizeM
 * grid and adds a red preview shape. Later single presses start clickTimer, and for polygons and
 * polylines they also add a vertex. A double press while clickTimer is enabled swaps the preview
 * for a Path through AddPathShape or AddTextShape. The preview fields (lineShape, rectangleShape
 * and the rest) are shared between presses and reset to null once a shape is committed. The
 * Apply*Template helpers fill named template parts of freshly templated elements.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace App.Export {
	public sealed partial class DiagramCanvas:Canvas {

		#region Mouse Events
		/// <summary>
		/// Runs once for every left-button press, before child elements see it. Each tool flag that
		/// is true runs its own block in turn. So if several flags were set at once, one press
		/// would act on several tools, unless the polygon or polyline block returns first.
		/// </summary>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{

			#region Standard Events							
			base.OnPreviewMouseLeftButtonDown(e);
			// Both points start as the raw press position. Each block then snaps whichever one it
			// uses: pressPoint when a shape starts, endPoint when a shape gets a vertex or is
			// finished.
			pressPoint = e.GetPosition(this);
			endPoint = e.GetPosition(this);
			#endregion

			#region Line code for drawing
			// Line tool: the first press fixes one end, and a later double press fixes the other
			// end at its own position.
			if (isConnecting == true)
			{              
				if (lineShape == null)
				{
					// Snaps to the nearest grid line. With GridSizeM 10, X 23 gives Round(2.3)=2,
					// so 20. X 25 gives 2.5, which rounds away from zero to 3, so 30.
					double Line1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					double Line2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					// The half-unit offset puts the 1-unit stroke centred between grid lines. At
					// 96 DPI it then covers one whole pixel instead of blurring across two.
					pressPoint.X = Line1+0.5;
					pressPoint.Y = Line2+0.5;
					lineShape = new Line();
					lineShape.X1 = pressPoint.X;
					lineShape.Y1 = pressPoint.Y;
					lineShape.X2 = pressPoint.X;
					lineShape.Y2 = pressPoint.Y;
					lineShape.StrokeThickness = 1;
					lineShape.Stroke = Brushes.Red;
					Children.Add(lineShape);
					SetZIndex(lineShape, GetNextZIndex());

				}

				// A line is committed only on the second press of a double click, and only while
				// clickTimer is still running. Any other press restarts the timer below.
				if (e.ClickCount == 2 && lineShape != null && clickTimer.IsEnabled == true)
				{
					double Line1 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					double Line2 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					endPoint.X = Line1+0.5;
                    endPoint.Y = Line2+0.5;
                    lineShape.X2 = endPoint.X;
					lineShape.Y2 = endPoint.Y;
					// l1 and l2 are the top-left corner of the line's bounding box, and hSize and
					// vSize are its size. These become the placement passed to AddPathShape.
					double l1 = (Convert.ToDouble(Math.Min(lineShape.X1, lineShape.X2)));
					double l2 = (Convert.ToDouble(Math.Min(lineShape.Y1, lineShape.Y2)));
					double vSize = (Convert.ToDouble(Math.Abs(lineShape.Y1 - lineShape.Y2)));
					double hSize = (Convert.ToDouble(Math.Abs(lineShape.X1 - lineShape.X2)));

					// The geometry is moved so the bounding box starts at (0,0). The Path then
					// holds only the shape's form, and its position comes from l1 and l2.
					var lineGeometry = new LineGeometry(new Point(lineShape.X1 - l1, lineShape.Y1 - l2), new Point(lineShape.X2 - l1, lineShape.Y2 - l2));
					Path fillPath = new Path();
					fillPath.Data = lineGeometry;
					fillPath.Fill = Brushes.Azure;
					fillPath.StrokeThickness = 1;
					fillPath.Stroke = Brushes.Black;
					fillPath.VerticalAlignment = VerticalAlignment.Center;
					fillPath.HorizontalAlignment = HorizontalAlignment.Center;
					// With Stretch.Fill the geometry is scaled to whatever size AddPathShape gives
					// the Path, so the box size decides the drawn size.
					fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
					// A horizontal line has zero height. Example: (10.5,20.5) to (50.5,20.5) gives
					// vSize 0, so the box becomes 30 tall with its top at 5.5, and y 20.5 sits in
					// its middle. Vertical lines are handled the same way on the X axis.
					if (vSize == 0)
					{
						vSize = 30;
						l2 = l2 - 15;
					}
					if (hSize == 0)
					{
						hSize = 30;
						l1 = l1 - 15;
					}
					// The red preview is removed before the finished Path is added, so only one
					// copy of the shape remains.
					Children.Remove(lineShape);
					AddPathShape(fillPath, hSize, vSize, l1, l2);
					// After each commit, every child of the canvas is cast to Control and
					// disabled.
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;
					}
						// Clearing the field makes the next press start a new line instead of
						// continuing this one.
						lineShape = null;
				}
				else
				{
					clickTimer.Start();
				}
			}                           
			#endregion
                        #region Rectangle Code For Drawing
			// Rectangle tool: the preview's top-left corner is the snapped press point.
			if (isDragging == true)
			{
				if (rectangleShape == null)
				{
					// Rounds half to even, unlike the line tool. With GridSizeM 10, X 25 gives
					// Round(2.5)=2, so 20, and X 35 gives 4, so 40.
					double Rect1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					double Rect2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					pressPoint.X = Rect1;
					pressPoint.Y = Rect2;
					rectangleShape = new Rectangle();
					rectangleShape.StrokeThickness = 1;
					rectangleShape.Stroke = Brushes.Red;
					rectangleShape.SnapsToDevicePixels = true;
					rectangleShape.VerticalAlignment = VerticalAlignment.Top;
					rectangleShape.HorizontalAlignment = HorizontalAlignment.Left;
					Canvas.SetLeft(rectangleShape, Rect1);
					Canvas.SetTop(rectangleShape, Rect2);
					SetZIndex(rectangleShape, GetNextZIndex()); 
					Children.Add(rectangleShape);
				}
				if (e.ClickCount == 2 && rectangleShape != null && clickTimer.IsEnabled == true)
				{

					double Rect3 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					double Rect4 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					endPoint.X = Rect3;
					endPoint.Y = Rect4;
					// The committed rectangle takes its position from the preview's Canvas.Left
					// and Top and its size from the preview's Width and Height. This method never
					// sets those sizes, so they must be set before a double press.
					double l1 = Convert.ToDouble(Canvas.GetLeft(rectangleShape));
					double l2 = Convert.ToDouble(Canvas.GetTop(rectangleShape));
					double height1 = Convert.ToDouble(rectangleShape.Height);
					double width1 = Convert.ToDouble(rectangleShape.Width);
					var rectGeometry = new RectangleGeometry();
					// The geometry is built at the origin and placed by AddPathShape at l1, l2.
					rectGeometry.Rect = new Rect(0, 0, width1, height1);
					Path fillPath = new Path();
					fillPath.Data = rectGeometry;
					fillPath.Fill = Brushes.Transparent;
					fillPath.StrokeThickness = 1;
					fillPath.Stroke = Brushes.Azure;
					fillPath.VerticalAlignment = VerticalAlignment.Center;
					fillPath.HorizontalAlignment = HorizontalAlignment.Center;
					fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
                    fillPath.StrokeLineJoin = PenLineJoin.Bevel;
					Children.Remove(rectangleShape);
					AddPathShape(fillPath, width1, height1, l1, l2);
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;
					}
					rectangleShape = null;
				}
				else
				{
	                clickTimer.Start();
				}
			}
			#endregion
   #region Ellipse Code For Drawing
			// Ellipse tool: it works like the rectangle tool but snaps with AwayFromZero rounding,
			// and its geometry is an ellipse inscribed in the preview's box.
			if (ellipseToolActive == true)
			{
				if (ellipseShape == null)
				{
					double Ellipse1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					double Ellipse2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					pressPoint.X = Ellipse1;
					pressPoint.Y = Ellipse2;
					ellipseShape = new Ellipse();
					ellipseShape.StrokeThickness = 1;
					ellipseShape.Stroke = Brushes.Red;
					ellipseShape.SnapsToDevicePixels = true;
					ellipseShape.VerticalAlignment = VerticalAlignment.Top;
					ellipseShape.HorizontalAlignment = HorizontalAlignment.Left;
					Canvas.SetLeft(ellipseShape, Ellipse1);
					Canvas.SetTop(ellipseShape, Ellipse2);
					SetZIndex(ellipseShape, GetNextZIndex());
					Children.Add(ellipseShape);
				}
				if (e.ClickCount == 2 && ellipseShape != null && clickTimer.IsEnabled == true)
				{
					double ellipse3 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					double ellipse4 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
					endPoint.X = ellipse3;
					endPoint.Y = ellipse4;
					double l1 = Convert.ToDouble(Canvas.GetLeft(ellipseShape));
					double l2 = Convert.ToDouble(Canvas.GetTop(ellipseShape));
					double height1 = Convert.ToDouble(ellipseShape.Height);
					double width1 = Convert.ToDouble(ellipseShape.Width);
					var ellipseGeometry = new EllipseGeometry();
					// The centre and radii make the ellipse fill the box exactly. For a 60 by 40
					// box the centre is (30,20) and the radii are 30 and 20.
					ellipseGeometry.Center = new Point(width1 / 2, height1 / 2);
					ellipseGeometry.RadiusX = width1 / 2;
					ellipseGeometry.RadiusY = height1 / 2;
					// Intersecting the ellipse with itself leaves its outline unchanged, so the
					// Path gets a CombinedGeometry holding the same shape.
					CombinedGeometry combinedGeometry = new CombinedGeometry(GeometryCombineMode.Intersect, ellipseGeometry, ellipseGeometry);
					Path fillPath = new Path();
					fillPath.Data = combinedGeometry;
					fillPath.Fill = Brushes.Azure;
					fillPath.StrokeThickness = 1;
					fillPath.Stroke = Brushes.Black;
					fillPath.VerticalAlignment = VerticalAlignment.Center;
					fillPath.HorizontalAlignment = HorizontalAlignment.Center;
					fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
					Children.Remove(ellipseShape);
					AddPathShape(fillPath, width1, height1, l1, l2);
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;
					}
						ellipseShape = null;
				}
				else
				{
					clickTimer.Start();
				}
			}
			#endregion
			#region Polygon Code For Drawing
			// Polygon tool: each press adds a vertex, and a double press closes and commits the
			// shape.
			if (isDrawingPolygon == true)
			{
				// The first press of a double click arrives with ClickCount 1 and adds a vertex
				// through the else branch. The second press then commits the shape.
				if (e.ClickCount == 2 && polygonShape != null && clickTimer.IsEnabled == true)
				{
					// The bounding box of all vertices, in canvas coordinates, gives the Path's
					// position and size.
					double curvex = polygonShape.Points.Min((p) => p.X);
					double curvey = polygonShape.Points.Min((p) => p.Y);
					double maxx = polygonShape.Points.Max((p) => p.X);
					double maxy = polygonShape.Points.Max((p) => p.Y);
					double l1 = Convert.ToDouble(curvex);
					double l2 = Convert.ToDouble(curvey);
					double vSize = Convert.ToDouble(Math.Abs(maxy - curvey));
					double hSize = Convert.ToDouble(Math.Abs(maxx - curvex));
					var combinedGeometry = new CombinedGeometry();
					// The preview sits at Canvas (0,0), so its rendered geometry is in canvas
					// coordinates. Stretch.Fill rescales it to the box handed to AddPathShape.
					combinedGeometry.Geometry1 = polygonShape.RenderedGeometry;
					Path fillPath = new Path();
					fillPath.Data = combinedGeometry;
					fillPath.Fill = Brushes.Azure;
					fillPath.StrokeThickness = 2;
					fillPath.Stroke = Brushes.Black;
					fillPath.VerticalAlignment = VerticalAlignment.Top;
					fillPath.HorizontalAlignment = HorizontalAlignment.Left;
					fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
					Children.Remove(polygonShape);
					// The box is grown by one unit and moved back by half a unit. Example:
					// vertices with X from 10.5 to 50.5 give l1 10.5 and hSize 40, so the Path
					// gets width 41 at left 10.0, which covers the outer half of each stroke.
					AddPathShape(fillPath, hSize + 1, vSize + 1, l1 - 0.5, l2 - 0.5);
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;
					}
						polygonShape = null;
					// Returning here keeps the polyline and frame blocks from acting on the same
					// press.
					return;
				}
				else
				{
					clickTimer.Start();
					// For a shape already in progress, each single press appends the snapped,
					// half-offset press position as a new vertex.
					if (polygonShape != null)
					{
						{
						double text3 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						double text4 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
                        endPoint.X = text3+0.5;
                        endPoint.Y = text4+0.5;
                        polygonShape.Points.Add(endPoint);
						}
					}
					// This check runs after the append above. On the first press nothing is
					// appended, and the shape is created here instead.
					if (polygonShape == null)
					{
						double text1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						double text2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						
                        pressPoint.X = text1+0.5;
                        pressPoint.Y = text2+0.5;
                        polygonShape = new Polygon();
						// The start point is added twice, so the new polygon begins with two
						// vertices at the same place.
						polygonShape.Points.Add(pressPoint);
						polygonShape.Points.Add(pressPoint);
						polygonShape.StrokeThickness = 1;
						polygonShape.Stroke = Brushes.Red;
						// Placing the preview at (0,0) lets its Points be used directly as canvas
						// coordinates.
						Canvas.SetLeft(polygonShape, 0);
						Canvas.SetTop(polygonShape, 0);
						SetZIndex(polygonShape, GetNextZIndex());
						Children.Add(polygonShape);
					}
				}
			}
			#endregion
			#region Curve Code For Drawing
			// Polyline tool: it works like the polygon tool, but the committed Path has a
			// transparent fill, so the figure stays open.
			if (isDrawingPolyline == true)
			{
				if (e.ClickCount == 2 && polylineShape != null && clickTimer.IsEnabled == true)
				{
					double curvex = polylineShape.Points.Min((p) => p.X);
					double curvey = polylineShape.Points.Min((p) => p.Y);
					double maxx = polylineShape.Points.Max((p) => p.X);
					double maxy = polylineShape.Points.Max((p) => p.Y);
					double l1 = Convert.ToDouble(curvex);
					double l2 = Convert.ToDouble(curvey);
					double vSize = Convert.ToDouble(Math.Abs(maxy - curvey));
					double hSize = Convert.ToDouble(Math.Abs(maxx - curvex));
					var newSegment = new PolyLineSegment();
					foreach (Point p in polylineShape.Points)
					{
						newSegment.Points.Add(p);
					}
					Path fillPath = new Path();
					// The Path takes the preview's rendered geometry, which is in canvas
					// coordinates because the preview sits at (0,0).
					fillPath.Data = polylineShape.RenderedGeometry;
					fillPath.Fill = Brushes.Transparent;
					fillPath.StrokeThickness = 2;
					fillPath.Stroke = Brushes.Black;
					fillPath.VerticalAlignment = VerticalAlignment.Top;
					fillPath.HorizontalAlignment = HorizontalAlignment.Left;
					fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
					Children.Remove(polylineShape);
					// Uses the same one-unit growth and half-unit shift as the polygon, for the
					// same stroke coverage.
					AddPathShape(fillPath, hSize + 1, vSize + 1, l1 - 0.5, l2 - 0.5);
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;
					}
					polylineShape = null;
					// Ends the handler so the frame block below does not run for this press.
					return;
				}
				else
				{
					clickTimer.Start();
					if (polylineShape != null)
					{
						double curve3 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						double curve4 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
                        endPoint.X = curve3+0.5;
                        endPoint.Y = curve4+0.5;
                        polylineShape.Points.Add(endPoint);
					}
					if (polylineShape == null)
					{
						double curve1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						double curve2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.AwayFromZero) * AppEnvironment2.Default.GridSizeM;
						pressPoint.X = curve1+0.5;
                        pressPoint.Y = curve2+0.5;
                        polylineShape = new Polyline();
						polylineShape.Points.Add(pressPoint);
						polylineShape.Points.Add(pressPoint);
						polylineShape.StrokeThickness = 1;
						polylineShape.Stroke = Brushes.Red;
						polylineShape.VerticalAlignment = VerticalAlignment.Top;
						polylineShape.HorizontalAlignment = HorizontalAlignment.Left;
						Canvas.SetLeft(polylineShape, 0);
						Canvas.SetTop(polylineShape, 0);
						SetZIndex(polylineShape, GetNextZIndex());
						Children.Add(polylineShape);
					}
				}
			}
			#endregion
                    #region Text Code For Drawing
			// Frame tool: it snaps like the rectangle tool and builds the same rectangular Path.
			// The Path goes to AddTextShape instead of AddPathShape.
			if (frameToolActive == true)
			{
				if (frameShape == null)
				{
					double text1 = Math.Round(pressPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					double text2 = Math.Round(pressPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					pressPoint.X = text1;
					pressPoint.Y = text2;
					frameShape = new Rectangle();
					frameShape.StrokeThickness = 1;
					frameShape.Stroke = Brushes.Red;
					frameShape.VerticalAlignment = VerticalAlignment.Top;
					frameShape.HorizontalAlignment = HorizontalAlignment.Left;
					Canvas.SetLeft(frameShape, text1);
					Canvas.SetTop(frameShape, text2);
					SetZIndex(frameShape, GetNextZIndex());
					Children.Add(frameShape);
				}
				if (e.ClickCount == 2 && frameShape != null && clickTimer.IsEnabled == true)
				{
					double text3 = Math.Round(endPoint.X / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					double text4 = Math.Round(endPoint.Y / AppEnvironment2.Default.GridSizeM, MidpointRounding.ToEven) * AppEnvironment2.Default.GridSizeM;
					endPoint.X = text3;
					endPoint.Y = text4;
					double l1 = Convert.ToDouble(Canvas.GetLeft(frameShape));
					double l2 = Convert.ToDouble(Canvas.GetTop(frameShape));
					double height1 = Convert.ToDouble(frameShape.Height);
					double width1 = Convert.ToDouble(frameShape.Width);
					var rectGeometry = new RectangleGeometry();
					rectGeometry.Rect = new Rect(0, 0, width1, height1);
					Path fillPath = new Path();
					fillPath.Data = rectGeometry;
					fillPath.Fill = Brushes.Transparent;
					fillPath.StrokeThickness = 1;
					fillPath.Stroke = Brushes.Azure;
					fillPath.VerticalAlignment = VerticalAlignment.Center;
					fillPath.HorizontalAlignment = HorizontalAlignment.Center;
                    fillPath.Stretch = Stretch.Fill;
					fillPath.Margin = new Thickness(0, 0, 0, 0);
					Children.Remove(frameShape);
					// Takes the same position and size arguments as AddPathShape, read from the
					// preview's Canvas.Left, Top, Width and Height.
					AddTextShape(fillPath, width1, height1, l1, l2);
					foreach (object o in this.Children)
					{
						((Control)o).IsEnabled = false;

					}
					frameShape = null;
				}
				else
				{
	                clickTimer.Start();
				}
			}

			#endregion

		}
		#endregion
	/// <summary>
	/// Reports a size that reaches the far edge of every child, unlike a plain Canvas, which asks
	/// for no size of its own. A parent scroll viewer can then scroll to every shape.
	/// </summary>
	protected override Size MeasureOverride(Size constraint)
		{
			var size = new Size();
			foreach (UIElement element in InternalChildren)
			{
				double left = GetLeft(element);
				double top = GetTop(element);
				// A child with no Canvas.Left or Top set returns NaN and is treated as sitting at
				// 0.
				left = double.IsNaN(left) ? 0 : left;
				top = double.IsNaN(top) ? 0 : top;

				// Each child is measured against the canvas's own constraint, so its DesiredSize
				// is known before it is used.
				element.Measure(constraint);

				Size desiredSize = element.DesiredSize;
				// A child with a NaN desired size is measured but does not count toward the
				// extent.
				if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
				{
					size.Width = Math.Max(size.Width, left + desiredSize.Width);
					size.Height = Math.Max(size.Height, top + desiredSize.Height);
				}

			}
			// Adds a 10-unit margin beyond the furthest child. A child at left 100 with width 50
			// yields a width of 160.
			size.Width += 10;
			size.Height += 10;
			return size;
		}
		#region Shape Controller Implementation
		/// <summary>
		/// Fills both named parts of a BlockElement's template: the connector decorator and the
		/// drag thumb. Each part gets a template chosen from the element's Content.
		/// </summary>
		private void ApplyConnectorTemplates(BlockElement UI)
		{
			// ApplyTemplate returns true only when it builds the visual tree on this call. An
			// element whose template is already applied returns false, and nothing is assigned to
			// it.
			bool templateApplied = UI.ApplyTemplate();
			if (templateApplied)
			{
				if (UI.Content is UIElement)
				{
					var template = BlockElement.GetConnectorDecoratorTemplate(UI.Content as UIElement);

					// FindName searches only this element's template. A missing part or a null
					// template leaves that part as it is.
					var ccDecorator = (UI.Template.FindName("PART_ConnectorDecorator", UI) as Control);
					if ((ccDecorator != null) && (template != null))
					{
						ccDecorator.Template = template;
					}
				}
			}
			// Uses the same ApplyTemplate result as above, so both parts are filled on the same
			// call, or neither is.
			if (templateApplied)
			{
				if (UI.Content is UIElement)
				{
					var template = BlockElement.DragThumbTemplate(UI.Content as UIElement);

					var ccDecorator = (UI.Template.FindName("PART_DragThumb", UI) as Control);
					if ((ccDecorator != null) && (template != null))
					{
						ccDecorator.Template = template;
					}
				}
			}
		}
		/// <summary>
		/// For a ColoredElement, only the connector decorator part is filled, and only when its
		/// template is newly applied.
		/// </summary>
		private void ApplyRouteTemplate(ColoredElement UI)
		{
			if (UI.ApplyTemplate())
			{
				if (UI.Content is UIElement)
				{
					var template = ColoredElement.GetConnectorDecoratorTemplate(UI.Content as UIElement);

					var ccDecorator = (UI.Template.FindName("PART_ConnectorDecorator", UI) as Control);
					if ((ccDecorator != null) && (template != null))
					{
						ccDecorator.Template = template;
					}
				}
			}
		}
		/// <summary>
		/// For a LabelElement, only the drag thumb part is filled, with the template
		/// LabelElement.DragThumbTemplate picks for its Content.
		/// </summary>
		private void ApplyBorderTemplate(LabelElement UI)
		{
			if (UI.ApplyTemplate())
			{
				if (UI.Content is UIElement)
				{
					var template = LabelElement.DragThumbTemplate(UI.Content as UIElement);

					var ccDecorator = (UI.Template.FindName("PART_DragThumb", UI) as Control);
					if ((ccDecorator != null) && (template != null))
					{
						ccDecorator.Template = template;
					}
				}
			}
		}
		/// <summary>
		/// For a GraphicItem, only the connector decorator part is filled, following the same
		/// ApplyTemplate and FindName steps as the other helpers.
		/// </summary>
		private void ApplyPartTemplate(GraphicItem UI)
		{
			if (UI.ApplyTemplate())
			{
				if (UI.Content is UIElement)
				{
					var template = GraphicItem.GetConnectorDecoratorTemplate(UI.Content as UIElement);

					var ccDecorator = (UI.Template.FindName("PART_ConnectorDecorator", UI) as Control);
					if ((ccDecorator != null) && (template != null))
					{
						ccDecorator.Template = template;
					}
				}
			}
		}
		#endregion
	}
}
