/*
 * Builds ink strokes for straight-edged shapes, an ellipse and a dashed line. Every shape method
 * passes its corners as x, y pairs to PolyStroke, which turns them into stylus points in the order
 * given. For closed shapes PolyStroke appends the first point again, and it attaches a clone of
 * the drawing attributes. The ellipse is a 72-point polygon. The dashed line is not returned: it
 * is added straight to a canvas as many short line strokes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

namespace SelviNia
{
    /// <summary>
    /// 图形绘制：each shape is a stroke through the given points in order, closed for closed
    /// shapes, with a copy of the given drawing attributes.
    /// </summary>
    public static class DrawShapes
    {
        //虚线：画线段和间隔的长度
        private const double DashLength = 10;
        /// <summary>
        /// Each dash starts DashLength plus GapLength, so 16 units, after the previous one.
        /// </summary>
        private const double GapLength = 6;
        //椭圆的取点数
        private const int EllipsePoints = 72;

        public static Stroke DrawLine(double x1, double y1, double x2, double y2, DrawingAttributes da)
        {
            return PolyStroke(da, false, x1, y1, x2, y2);
        }

        public static Stroke DrawRectangle(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, DrawingAttributes da)
        {
            // The corners are joined in argument order, so they must go around the shape; a
            // crossed order draws a bow tie.
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4);
        }

        public static Stroke DrawTriangle(double x1, double y1, double x2, double y2, double x3, double y3, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3);
        }

        public static Stroke DrawPolygon6(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
        }

        /// <summary>
        /// The ellipse inside the box whose opposite corners are the two points.
        /// </summary>
        public static Stroke DrawEllipse(double x1, double y1, double x2, double y2, DrawingAttributes da)
        {
            // Example: box (0,0)-(100,50) gives centre (50,25) with rx 50 and ry 25. Abs lets the
            // corners come in either order.
            double cx = (x1 + x2) / 2, cy = (y1 + y2) / 2;
            double rx = Math.Abs(x2 - x1) / 2, ry = Math.Abs(y2 - y1) / 2;
            double[] xy = new double[EllipsePoints * 2];
            for (int i = 0; i < EllipsePoints; i++)
            {
                // Points are 5 degrees apart. i=0 gives (cx+rx, cy), for example (100,25); i=18
                // gives (cx, cy+ry), for example (50,50).
                double angle = 2 * Math.PI * i / EllipsePoints;
                xy[2 * i] = cx + rx * Math.Cos(angle);
                xy[2 * i + 1] = cy + ry * Math.Sin(angle);
            }
            return PolyStroke(da, true, xy);
        }

        //菱形
        public static Stroke DrawLingXing(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4);
        }

        //平行四边形
        public static Stroke DrawPingXing(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4);
        }

        public static Stroke DrawPentagon(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5);
        }

        //直角三角形
        public static Stroke DrawLeftRightTri(double x1, double y1, double x2, double y2, double x3, double y3, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3);
        }

        //空心箭头
        public static Stroke DrawArrows(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6, double x7, double y7, DrawingAttributes da)
        {
            return PolyStroke(da, true, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7);
        }

        /// <summary>
        /// Adds the dashes of the line from (x1, y1) to (x2, y2) to the canvas, one stroke each.
        /// </summary>
        public static void DrawDotLine(InkCanvas canvas, double x1, double y1, double x2, double y2, DrawingAttributes da)
        {
            // With zero length the loop test 0 < 0 fails, so nothing is added and the divisions by
            // length never run.
            double length = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            // Example: length 40 gives dashes 0–10, 16–26 and 32–40, where the last dash is
            // clipped by Math.Min.
            for (double start = 0; start < length; start += DashLength + GapLength)
            {
                double end = Math.Min(start + DashLength, length);
                canvas.Strokes.Add(DrawLine(x1 + (x2 - x1) * start / length, y1 + (y2 - y1) * start / length,
                    x1 + (x2 - x1) * end / length, y1 + (y2 - y1) * end / length, da));
            }
        }

        // xy holds the points as x, y pairs; a closed shape returns to its first point.
        private static Stroke PolyStroke(DrawingAttributes da, bool closed, params double[] xy)
        {
            StylusPointCollection points = new StylusPointCollection();
            // Values are read in pairs; an odd trailing value is ignored.
            for (int i = 0; i + 1 < xy.Length; i += 2)
            {
                points.Add(new StylusPoint(xy[i], xy[i + 1]));
            }
            if (closed)
            {
                // Closing duplicates the first point, so the stroke ends where it began. Every
                // closed caller here passes at least three points.
                points.Add(points[0]);
            }
            // The attributes are cloned, so later changes to the caller's DrawingAttributes do not
            // alter strokes already drawn.
            return new Stroke(points, da.Clone());
        }
    }
}
