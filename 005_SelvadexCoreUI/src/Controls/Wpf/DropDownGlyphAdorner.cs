/*
 * Draws the small down-pointing triangle near the right edge of a DropDownButton. The brush is
 * white, at full opacity while IsActive is true and half opacity otherwise. The button decides
 * when IsActive changes and when to redraw.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class DropDownGlyphAdorner : Adorner
    {
        public DropDownGlyphAdorner(DropDownButton dropDownButton)
            : base(dropDownButton)
        {
            // The glyph does not take mouse input, so clicks on it reach the button underneath.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// A plain property that does not trigger a redraw by itself. The caller must update the
        /// adorner layer afterwards.
        /// </summary>
        public bool IsActive
        {
            get; 
            set;
        }

        protected DropDownButton DropDownButton
        {
            get { return (DropDownButton)AdornedElement; }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (DropDownButton.IsVisible)
            {
                var geometryBrush = new SolidColorBrush(Brushes.White.Color);
                // A new brush is made on each render, so setting its opacity affects only this
                // glyph.
                if (!IsActive)
                    geometryBrush.Opacity = .5;

                // Buttons narrower than 13 units get no glyph.
                if (DropDownButton.ActualWidth >= 13)
                {
                    Geometry glyph = CreateDefaultGlyph();
                    drawingContext.DrawGeometry(geometryBrush, new Pen(geometryBrush, 1), glyph);
                }
            }
        }

        protected Geometry CreateDefaultGlyph()
        {
            // Traced for a 100 by 30 button: begX = 80, begY = 13, endY = 18. The points come out
            // as (80,13), (90,13) and (85,18). The third point takes begX + 5 as its x value.
            double begX = DropDownButton.ActualWidth - glyphRightMargin;

            double middleX = begX + 10;
            double middleY = begX + 5;

            double begY = DropDownButton.ActualHeight / 2 - 2;
            double endY = begY + 5;

            // top line
            var pathSegments = new PathSegmentCollection();
            pathSegments.Add(new LineSegment(new Point(middleX, begY), true));
            pathSegments.Add(new LineSegment(new Point(middleY, endY), true));

            // the corners of the V shape in the glyph
            PathFigure myPathFigure = new PathFigure(new Point(begX, begY), pathSegments, true);
            // The figure is closed and both filled and stroked, which makes a solid triangle.
            return new PathGeometry(new PathFigureCollection { myPathFigure });
        }

        private const double glyphRightMargin = 20;
    }
}
