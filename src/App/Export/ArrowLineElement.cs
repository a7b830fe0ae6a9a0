/*
 * Adds an optional head to each end of a line element. Setting either style stores it and calls
 * UpdatePathGeometry, which rebuilds the line. AddEndFigures, an override of the base class, then
 * adds one closed, filled figure for each end whose style is not None.
 */
using System.Windows;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Connection with selectable heads (arrow or diamond) at start and end.
    /// </summary>
    public abstract class ArrowLineElement<TPort, TLine> : LineElement<TPort, TLine>
        where TPort : PortBase<TLine>
        where TLine : ArrowLineElement<TPort, TLine>
    {
        private ArrowHeadStyle sourceArrowSymbol;

        private ArrowHeadStyle sinkArrowSymbol;

        public ArrowHeadStyle SourceArrowSymbol
        {
            get { return sourceArrowSymbol; }
            set
            {
                sourceArrowSymbol = value;
                // The geometry is rebuilt at once, so the new head appears without any other
                // change to the line.
                UpdatePathGeometry();
            }
        }

        public ArrowHeadStyle SinkArrowSymbol
        {
            get { return sinkArrowSymbol; }
            set
            {
                sinkArrowSymbol = value;
                UpdatePathGeometry();
            }
        }

        protected override void AddEndFigures(PathGeometry geometry, Point start, Point end)
        {
            // The source head is built from end towards start, which puts its tip on the start
            // point; the sink head is built the other way, with its tip on the end.
            PathFigure sourceHead = CreateArrowHead(sourceArrowSymbol, end, start);
            PathFigure sinkHead = CreateArrowHead(sinkArrowSymbol, start, end);
            // CreateArrowHead returns null for None or for a zero-length line, and in that case no
            // figure is added for that end.
            if (sourceHead != null)
            {
                geometry.Figures.Add(sourceHead);
            }
            if (sinkHead != null)
            {
                geometry.Figures.Add(sinkHead);
            }
        }

        /// <summary>
        /// Arrow or diamond at the head (tip), aligned along the line from from.
        /// </summary>
        private static PathFigure CreateArrowHead(ArrowHeadStyle style, Point from, Point tip)
        {
            // A zero-length line is skipped because normalising a zero vector gives NaN
            // components.
            if (style == ArrowHeadStyle.None || from == tip)
            {
                return null;
            }
            Vector direction = tip - from;
            direction.Normalize();
            // The normal is the direction turned by 90 degrees; it gives the head its half-width
            // of 4.
            Vector normal = new Vector(-direction.Y, direction.X);
            PathFigure figure = new PathFigure();
            figure.IsClosed = true;
            figure.IsFilled = true;
            figure.StartPoint = tip;
            if (style == ArrowHeadStyle.Arrow)
            {
                // The arrow is a triangle 8 long and 8 wide. For from (0,0) and tip (10,0),
                // direction is (1,0) and normal is (0,1), so the corners are (10,0), (2,4) and
                // (2,-4).
                figure.Segments.Add(new LineSegment(tip - direction * 8 + normal * 4, true));
                figure.Segments.Add(new LineSegment(tip - direction * 8 - normal * 4, true));
            }
            else
            {
                // The diamond is 12 long and 8 wide, with its widest point 6 behind the tip; for
                // the same line its corners are (10,0), (4,4), (-2,0) and (4,-4).
                figure.Segments.Add(new LineSegment(tip - direction * 6 + normal * 4, true));
                figure.Segments.Add(new LineSegment(tip - direction * 12, true));
                figure.Segments.Add(new LineSegment(tip - direction * 6 - normal * 4, true));
            }
            return figure;
        }
    }
}
