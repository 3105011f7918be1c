/*
 * Turns a list of control points into sampled curve pixels, with one SplineHierarchy for each pair
 * of neighbouring points, using a cubic curve that passes through every point.
 * CalculateSplinePoints reads the stored points on each call, so n points give n-1 segments and
 * fewer than two points give an empty list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace RootEX_GUI
{
    public class CardinalSpline
    {
        private List<Point> _points;
        private float _tension; // Curvatura della spline

        public CardinalSpline(List<Point> points, float tension = 0.5f)
        {
            _points = points;
            _tension = tension;
        }

        public List<SplineHierarchy> CalculateSplinePoints(int segments = 500)
        {

            List<SplineHierarchy> splinesHierarchyList = new List<SplineHierarchy>();

            for (int i = 0; i < _points.Count - 1; i++)
            {
                SplineHierarchy spline = new SplineHierarchy();
                Point p0, p1;
                // The first segment has no previous neighbour, so the first point is repeated in
                // its place; the last segment likewise repeats the last point as its next
                // neighbour.
                if (i == 0)
                {
                    p0 = _points[0];
                    p1 = _points[0];
                }
                else
                {
                    p0 = _points[i - 1];
                    p1 = _points[i];
                }
                Point p2 = _points[i + 1];
                Point p3;
                if (i == _points.Count - 2)
                {
                    p3 = _points[i + 1];
                }
                else
                {
                    p3 = _points[i + 2];
                }

                // t runs from 0 to 1 in segments steps, both ends included. At t=0 the formula
                // gives p1 and at t=1 it gives p2, so each segment goes from p1 to p2. For the
                // points (0,0),(10,0) at t=0.5, x = 0.5*(0 + 10*0.5 + 30*0.25 - 20*0.125) = 5.
                for (int j = 0; j <= segments; j++)
                {

                    float t = (float)j / segments;
                    float tt = t * t;
                    float ttt = tt * t;

                    // Calcolo dei coefficienti della spline

                    float x = 0.5f * ((2.0f * p1.X) + (-p0.X + p2.X) * t + (2.0f * p0.X - 5.0f * p1.X + 4.0f * p2.X - p3.X) * tt + (-p0.X + 3.0f * p1.X - 3.0f * p2.X + p3.X) * ttt);
                    float y = 0.5f * ((2.0f * p1.Y) + (-p0.Y + p2.Y) * t + (2.0f * p0.Y - 5.0f * p1.Y + 4.0f * p2.Y - p3.Y) * tt + (-p0.Y + 3.0f * p1.Y - 3.0f * p2.Y + p3.Y) * ttt);


                    Point tmp = new Point((int)x, (int)y);
                    // Neighbouring samples often truncate to the same pixel, so each pixel is kept
                    // only once per segment.
                    if (!spline.AllPoints.Contains(tmp))
                        spline.AllPoints.Add(tmp);
                }

                spline.InitP = spline.AllPoints.First();
                spline.EndP = spline.AllPoints.Last();

                splinesHierarchyList.Add(spline);
            }

            return splinesHierarchyList;
        }
    }
}
