// Stand-in for the Blend SDK's Microsoft.Expression.Drawing: the Arc and RegularPolygon shapes that
// the WPF client's XAML draws, built as plain WPF shapes over the element's layout box.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Media
{
    /// <summary>How a length is given: in pixels or as a fraction of the shape's radius.</summary>
    public enum UnitType
    {
        Pixel,
        Percent
    }
}

namespace Microsoft.Expression.Shapes
{
    using Microsoft.Expression.Media;

    /// <summary>A shape whose geometry is computed from the box it is laid out in.</summary>
    public abstract class PrimitiveShape : Shape
    {
        private Size box;

        protected static void OnGeometryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PrimitiveShape)d).InvalidateMeasure();
            ((PrimitiveShape)d).InvalidateVisual();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            box = finalSize;
            return base.ArrangeOverride(finalSize);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                Size size = box;
                if (size.Width <= 0 && !double.IsNaN(Width))
                {
                    size.Width = Width;
                }
                if (size.Height <= 0 && !double.IsNaN(Height))
                {
                    size.Height = Height;
                }
                double inset = StrokeThickness > 0 && Stroke != null ? StrokeThickness / 2 : 0;
                Rect bounds = new Rect(inset, inset, Math.Max(0, size.Width - 2 * inset), Math.Max(0, size.Height - 2 * inset));
                return bounds.Width > 0 && bounds.Height > 0 ? CreateGeometry(bounds) : Geometry.Empty;
            }
        }

        protected abstract Geometry CreateGeometry(Rect bounds);

        /// <summary>The point at the given angle (degrees, 0 at the top, clockwise) on the ellipse inscribed in bounds scaled by factor.</summary>
        protected static Point PointOnEllipse(Rect bounds, double angle, double factor)
        {
            double radians = angle * Math.PI / 180;
            return new Point(bounds.X + bounds.Width / 2 * (1 + factor * Math.Sin(radians)),
                             bounds.Y + bounds.Height / 2 * (1 - factor * Math.Cos(radians)));
        }
    }

    /// <summary>A ring segment from StartAngle to EndAngle, ArcThickness wide.</summary>
    public sealed class Arc : PrimitiveShape
    {
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, OnGeometryChanged));

        public static readonly DependencyProperty EndAngleProperty =
            DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(90.0, OnGeometryChanged));

        public static readonly DependencyProperty ArcThicknessProperty =
            DependencyProperty.Register("ArcThickness", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, OnGeometryChanged));

        public static readonly DependencyProperty ArcThicknessUnitProperty =
            DependencyProperty.Register("ArcThicknessUnit", typeof(UnitType), typeof(Arc), new FrameworkPropertyMetadata(UnitType.Pixel, OnGeometryChanged));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        public double ArcThickness
        {
            get { return (double)GetValue(ArcThicknessProperty); }
            set { SetValue(ArcThicknessProperty, value); }
        }

        public UnitType ArcThicknessUnit
        {
            get { return (UnitType)GetValue(ArcThicknessUnitProperty); }
            set { SetValue(ArcThicknessUnitProperty, value); }
        }

        protected override Geometry CreateGeometry(Rect bounds)
        {
            double radius = Math.Min(bounds.Width, bounds.Height) / 2;
            double thickness = ArcThicknessUnit == UnitType.Pixel ? ArcThickness / radius : ArcThickness;
            double inner = Math.Max(0, 1 - Math.Min(1, thickness));
            double sweep = EndAngle - StartAngle;
            if (Math.Abs(sweep) >= 360)
            {
                // A full turn is drawn as two half arcs, since one arc cannot close on itself.
                sweep = sweep > 0 ? 359.99 : -359.99;
            }
            bool large = Math.Abs(sweep) > 180;
            SweepDirection forward = sweep >= 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
            SweepDirection back = sweep >= 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
            Size outerSize = new Size(bounds.Width / 2, bounds.Height / 2);
            Size innerSize = new Size(bounds.Width / 2 * inner, bounds.Height / 2 * inner);

            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(PointOnEllipse(bounds, StartAngle, 1), true, true);
                context.ArcTo(PointOnEllipse(bounds, StartAngle + sweep, 1), outerSize, 0, large, forward, true, true);
                if (inner > 0)
                {
                    context.LineTo(PointOnEllipse(bounds, StartAngle + sweep, inner), true, true);
                    context.ArcTo(PointOnEllipse(bounds, StartAngle, inner), innerSize, 0, large, back, true, true);
                }
                else
                {
                    context.LineTo(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2), true, true);
                }
            }
            geometry.Freeze();
            return geometry;
        }
    }

    /// <summary>A regular polygon (or a star when InnerRadius is below 1) with PointCount corners.</summary>
    public sealed class RegularPolygon : PrimitiveShape
    {
        public static readonly DependencyProperty PointCountProperty =
            DependencyProperty.Register("PointCount", typeof(int), typeof(RegularPolygon), new FrameworkPropertyMetadata(6, OnGeometryChanged));

        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof(double), typeof(RegularPolygon), new FrameworkPropertyMetadata(1.0, OnGeometryChanged));

        public int PointCount
        {
            get { return (int)GetValue(PointCountProperty); }
            set { SetValue(PointCountProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double)GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        protected override Geometry CreateGeometry(Rect bounds)
        {
            int count = Math.Max(3, PointCount);
            bool star = InnerRadius < 1;
            double step = 360.0 / count;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(PointOnEllipse(bounds, 0, 1), true, true);
                for (int i = 0; i < count; i++)
                {
                    if (star)
                    {
                        context.LineTo(PointOnEllipse(bounds, i * step + step / 2, Math.Max(0, InnerRadius)), true, true);
                    }
                    if (i + 1 < count)
                    {
                        context.LineTo(PointOnEllipse(bounds, (i + 1) * step, 1), true, true);
                    }
                }
            }
            geometry.Freeze();
            return geometry;
        }
    }
}
