// Stand-in for the Arc shape of the Expression Blend drawing library (not served here), written from
// its one caller, the circular progress bar: a ring sector from StartAngle to EndAngle (degrees,
// clockwise from the top), ArcThickness thick in pixels or as a share of the radius.
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Media")]

namespace Microsoft.Expression.Media
{
    public enum UnitType { Pixel, Percent }
}

namespace Microsoft.Expression.Shapes
{
    using Microsoft.Expression.Media;

    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = Register("StartAngle", 0.0);
        public static readonly DependencyProperty EndAngleProperty = Register("EndAngle", 90.0);
        public static readonly DependencyProperty ArcThicknessProperty = Register("ArcThickness", 0.0);
        public static readonly DependencyProperty ArcThicknessUnitProperty = Register("ArcThicknessUnit", UnitType.Pixel);

        private static DependencyProperty Register(string name, object defaultValue)
        {
            return DependencyProperty.Register(name, defaultValue.GetType(), typeof(Arc),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public double StartAngle { get { return (double)GetValue(StartAngleProperty); } set { SetValue(StartAngleProperty, value); } }
        public double EndAngle { get { return (double)GetValue(EndAngleProperty); } set { SetValue(EndAngleProperty, value); } }
        public double ArcThickness { get { return (double)GetValue(ArcThicknessProperty); } set { SetValue(ArcThicknessProperty, value); } }
        public UnitType ArcThicknessUnit { get { return (UnitType)GetValue(ArcThicknessUnitProperty); } set { SetValue(ArcThicknessUnitProperty, value); } }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double radius = Math.Min(ActualWidth, ActualHeight) / 2;
                double thickness = ArcThicknessUnit == UnitType.Percent ? radius * ArcThickness : ArcThickness;
                double sweep = Math.Min(Math.Abs(EndAngle - StartAngle), 359.99);
                if (radius <= 0 || sweep <= 0)
                    return Geometry.Empty;
                Point center = new Point(ActualWidth / 2, ActualHeight / 2);
                double inner = Math.Max(radius - thickness, 0);
                double start = Math.Min(StartAngle, EndAngle), end = start + sweep;
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(OnCircle(center, radius, start), true, true);
                    context.ArcTo(OnCircle(center, radius, end), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true, false);
                    context.LineTo(OnCircle(center, inner, end), true, false);
                    context.ArcTo(OnCircle(center, inner, start), new Size(inner, inner), 0, sweep > 180, SweepDirection.Counterclockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }

        private static Point OnCircle(Point center, double radius, double degrees)
        {
            double angle = degrees * Math.PI / 180;
            return new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));
        }
    }
}
