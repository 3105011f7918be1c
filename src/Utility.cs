/*
 * Geometry and drawing helpers for the root editor: point picking, spline generation, mapping
 * clicks to image coordinates, fitting an image to a panel, painting every plant's roots and
 * launching an external Python script. drawInfo ties most of them together: for each primary root
 * it generates spline pixels through GenerateSpline, scales them to the drawing surface, paints
 * curves and control-point markers, and stores the segments back on the roots.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RootEX_GUI
{
    /// <summary>
    /// One sampled spline segment: AllPoints holds its distinct pixels in sampling order, and InitP
    /// and EndP hold the first and last of them.
    /// </summary>
    public class SplineHierarchy
    {
        public Point InitP { get; set; } = new Point();
        public Point EndP { get; set; } = new Point();
        public List<Point> AllPoints { get; set; } = new List<Point>();
    }
    class Utility
    {

        /// <summary>
        /// Scans the list once by Euclidean distance. The strict comparison keeps the earlier of
        /// two equally close points, and an empty list returns (0,0).
        /// </summary>
        public static Point FindClosestPoint(List<Point> points, Point referencePoint)
        {
            double minDistance = double.MaxValue;
            Point closestPoint = new Point();

            foreach (var point in points)
            {
                double distance = CalculateDistance(referencePoint, point);
                if (distance < minDistance)
                {
                    closestPoint = point;
                    minDistance = distance;
                }
            }

            return closestPoint;
        }

        /// <summary>
        /// Uses the default of 500 samples per segment, so each segment holds at most 501 pixels.
        /// </summary>
        public static List<SplineHierarchy> GenerateSpline(List<Point> waypoints)
        {

            return new CardinalSpline(waypoints).CalculateSplinePoints();
        }

        /// <summary>
        /// Changes the given list and returns that same list. IndexOf matches the first equal
        /// point, and the new point is inserted at the later of the two indices, just before that
        /// point. For A,B,C, choosing A and B gives A,new,B,C, and choosing A and C gives
        /// A,B,new,C. If either point is missing, the list is left unchanged.
        /// </summary>
        public static List<Point> InsertPointBetween(List<Point> points, Point point1, Point point2, Point newPoint)
        {
            int index1 = points.IndexOf(point1);
            int index2 = points.IndexOf(point2);

            if (index1 == -1 || index2 == -1)
            {
                Console.WriteLine("Point not found in the list.");
                return points;
            }

            // Assicurati che index1 sia minore o uguale a index2 per mantenere l'ordine corretto
            if (index1 > index2)
            {
                int temp = index1;
                index1 = index2;
                index2 = temp;
            }

            // Inserisci il nuovo punto tra i punti
            points.Insert(index2, newPoint);

            return points;
        }

       

        /// <summary>
        /// Returns the nearest point and a second point. A point farther than the nearest but
        /// nearer than the current second replaces the second. When a new nearest is found, the old
        /// nearest becomes the second only if the new distance is under threshold. With distances 5
        /// then 3, threshold 4 gives (the 3-point, the 5-point), while threshold 2 gives (the
        /// 3-point, (0,0)). An empty list returns two (0,0) points.
        /// </summary>
        public static (Point, Point) FindClosestPoints(List<Point> points, Point referencePoint, double threshold)
        {
            double minDistance = double.MaxValue;
            double secondDistance = double.MaxValue;
            Point closestPoint = new Point();
            Point secondClosestPoint = new Point();

            foreach (var point in points)
            {
                double distance = CalculateDistance(referencePoint, point);

                if (distance < secondDistance && distance > minDistance)
                {
                    secondClosestPoint = point;
                    secondDistance = distance;
                }
                if (distance < minDistance)
                {
                    if (distance < threshold)
                    {
                        secondClosestPoint = closestPoint; //il vecchio più vicino diventa il secondo
                        secondDistance = minDistance;
                    }


                    closestPoint = point;
                    minDistance = distance;
                }
            }

            return (closestPoint, secondClosestPoint);
        }

        public static double CalculateDistance(Point point1, Point point2)
        {
            // Calcoliamo la distanza tra i due punti
            return Math.Sqrt(Math.Pow(point2.X - point1.X, 2) + Math.Pow(point2.Y - point1.Y, 2));
        }

        /// <summary>
        /// Converts a click in control pixels to image pixels by the ratio of image size to control
        /// size on each axis. This matches only when the image is stretched over the whole control:
        /// an image of 1000x800 in a 500x400 box maps (100,50) to (200,100). Results are truncated
        /// toward zero.
        /// </summary>
        public static Point ConvertToImageCoordinates(Point clickedPoint, PictureBox pcb)
        {
            Size imageSize = pcb.Image.Size;    // dimensioni originali dell’immagine
            Size pictureBoxSize = pcb.Size;  // dimensioni visualizzate

            // Rapporti di scala
            float scaleX = (float)imageSize.Width / pictureBoxSize.Width;
            float scaleY = (float)imageSize.Height / pictureBoxSize.Height;

            // Coordinate immagine reali
            int imageX = (int)(clickedPoint.X * scaleX);
            int imageY = (int)(clickedPoint.Y * scaleY);

            return new Point(imageX, imageY);
        }

        /// <summary>
        /// Paints every plant's roots, refreshes their cached state and returns the same
        /// ImagePlant. For each primary root it sets RootsColor from the plant's colour list. If
        /// the root is visible and has at least two points, it draws the spline pixels, the visible
        /// secondaries and the control-point markers, then stores the new segments in SplinePoints.
        /// The colorCNT argument is overwritten before it is used.
        /// </summary>
        public static ImagePlant drawInfo(ImagePlant imgPlant, List<Color> colors, int colorCNT, float scaleX, float scaleY, PaintEventArgs e)
        {
            int plantCNT = 0;
            int idx;
            int key;

            foreach (Plant p in imgPlant.PlantsList)
            {
                List<int> keys = p.getAllIds();
                for (int i = 0; i < p.primaryRoots.Count; i++)
                {

                    // getAllIds follows the order of primaryRoots, so keys[i] is the i-th root's
                    // id, and the lookup finds that root when ids are unique.
                    key = keys.ElementAt(i);
                    // The colour index is the root id, so the plant's ColorList needs an entry at
                    // that position.
                    colorCNT = key;
                    idx = imgPlant.PlantsList[plantCNT].primaryRoots.FindIndex(pr => pr.Id == keys.ElementAt(i));

                    using (Brush colorBrush = new SolidBrush(imgPlant.PlantsList[plantCNT].rootsColors.ColorList[colorCNT]))
                        
                    {
                        // This runs before the visibility check, so hidden roots and one-point
                        // roots still get their colour.
                        imgPlant.PlantsList[plantCNT].primaryRoots[idx].RootsColor = imgPlant.PlantsList[plantCNT].rootsColors.ColorList[colorCNT];
                        if (p.primaryRoots[idx].RootsPoints.Count() > 1 && p.primaryRoots[idx].IsVisible)
                        {
                            List<SplineHierarchy> splines = GenerateSpline(p.primaryRoots[idx].RootsPoints);

                            foreach (var spl in splines)
                            {
                                for (int v = 0; v < spl.AllPoints.Count(); v++)
                                {

                                    // Dividing by the scale factors maps image pixels onto the
                                    // drawing surface, where each pixel becomes a 3x3 dot.
                                    float x = spl.AllPoints[v].X / scaleX;
                                    float y = spl.AllPoints[v].Y / scaleY;
                                    e.Graphics.FillEllipse(colorBrush, x, y, 3, 3);

                                }
                            }
                            // Secondaries are drawn only inside a visible primary with two or more
                            // points. A secondary with fewer than two points gets its markers but
                            // no curve.
                            foreach (SecondaryRoot sr in p.primaryRoots[idx].SecondaryRoots.Where(s => s.IsVisible))
                            {

                                List<SplineHierarchy> splinesSec = GenerateSpline(sr.RootsPoints);
                                foreach (var spl in splinesSec)
                                {
                                    for (int v = 0; v < spl.AllPoints.Count(); v++)
                                    {

                                        float x = spl.AllPoints[v].X / scaleX;
                                        float y = spl.AllPoints[v].Y / scaleY;
                                       
                                        // Secondary curves are always green, whatever the plant's
                                        // colours.
                                        using (Brush colorBrushSec = new SolidBrush(Color.Green))

                                        {
                                            e.Graphics.FillEllipse(colorBrushSec, x, y, 2, 2);
                                        }

                                    }
                                }

                                //Coloro la radice secondaria
                                foreach (var point in sr.RootsPoints)
                                {

                                    float x2 = point.X / scaleX;
                                    float y2 = point.Y / scaleY;

                                    // The marker depends on the first index at which the point's
                                    // coordinates appear: a yellow square at the start, a red
                                    // square at the tip and a dot in the primary's colour in
                                    // between. A point equal to an earlier one takes that earlier
                                    // index.
                                    if (sr.RootsPoints.FindIndex(pt => pt.X == point.X && pt.Y == point.Y) == 0)
                                    {
                                        
                                        e.Graphics.FillRectangle(Brushes.Yellow, x2 - 2, y2 - 2, 7, 7);
                                    }
                                    else if (sr.RootsPoints.FindIndex(pt => pt.X == point.X && pt.Y == point.Y) == sr.RootsPoints.Count - 1)
                                    {
                                        e.Graphics.FillRectangle(Brushes.Red, x2 - 2, y2 - 2, 10, 10);
                                    }
                                    else e.Graphics.FillEllipse(colorBrush, x2, y2, 5, 5);

                                }
                                // The cached segments replace any earlier ones, so the stored
                                // spline matches the one just painted.
                                sr.SplinePoints = splinesSec.ToList();

                            }
                            // Primary markers are drawn after the secondaries so they sit on top:
                            // a black square at the start, a square in the root's colour at the
                            // tip, and black dots in between.
                            int cnt = 0;
                            foreach (var point in p.primaryRoots[idx].RootsPoints)
                            {
                               
                                float x2 = point.X / scaleX;
                                float y2 = point.Y / scaleY;

                                if (cnt == 0)
                                {
                                    e.Graphics.FillRectangle(Brushes.Black, x2 - 2, y2 - 2, 12, 12);
                                }
                                else if (cnt == p.primaryRoots[idx].RootsPoints.Count-1)
                                {
                                    e.Graphics.FillRectangle(colorBrush, x2 - 2, y2 - 2, 10, 10);
                                }
                                else if(cnt < p.primaryRoots[idx].RootsPoints.Count && cnt > 0)e.Graphics.FillEllipse(Brushes.Black, x2, y2, 5, 5);
                                cnt++;
                            }
                            p.primaryRoots[idx].SplinePoints = splines.ToList();
                        }

                    }
                }
                plantCNT++;
            }
            return imgPlant;
        }


        /// <summary>
        /// Returns a resized copy that fits the panel's client area and keeps the aspect ratio,
        /// taken as width over height; an image that already fits keeps its size. Tall images are
        /// fitted to the height first and then the width, and wide images the other way round, so a
        /// 2000x1000 image with aspect 2 in an 800x600 panel becomes 800x400. Square images use the
        /// smaller panel side.
        /// </summary>
        public static Bitmap Adjust(Bitmap image, System.Windows.Forms.Panel panel, float aspect)
        {
            // This bitmap only carries the target size; the final step draws the source into a new
            // bitmap of that size.
            Bitmap outputImage = new Bitmap(image.Width, image.Height);

            if (outputImage.Width > panel.ClientSize.Width || outputImage.Height > panel.ClientSize.Height)
            {
                if (outputImage.Height > outputImage.Width)
                {//immagine più alta
                    if (outputImage.Height > panel.ClientSize.Height)
                        outputImage = new Bitmap(Convert.ToInt32(panel.ClientSize.Height * aspect),
                                          panel.ClientSize.Height);
                    if (outputImage.Width > panel.ClientSize.Width)
                        outputImage = new Bitmap(panel.ClientSize.Width,
                                          Convert.ToInt32(panel.ClientSize.Width / aspect));

                }
                else if (outputImage.Height < outputImage.Width)
                {//immagine orizzontale

                    if (outputImage.Width > panel.ClientSize.Width)
                        outputImage = new Bitmap(panel.ClientSize.Width,
                                          Convert.ToInt32(panel.ClientSize.Width / aspect));
                    if (outputImage.Height > panel.ClientSize.Height)
                        outputImage = new Bitmap(Convert.ToInt32(panel.ClientSize.Height * aspect),
                                          panel.ClientSize.Height);
                }
                else //quadrata
                {
                    if (outputImage.Height > panel.ClientSize.Height)
                    {
                        outputImage = new Bitmap(Math.Min(panel.ClientSize.Width, panel.ClientSize.Height),
                                         Math.Min(panel.ClientSize.Width, panel.ClientSize.Height));
                    }
                    else if (outputImage.Width > panel.ClientSize.Width)
                    {
                        outputImage = new Bitmap(panel.ClientSize.Width,
                                       panel.ClientSize.Width);
                    }
                    else
                    {
                        outputImage = new Bitmap(panel.ClientSize.Width,
                                       panel.ClientSize.Height);
                    }
                    

                }

            }
            outputImage = new Bitmap(image, outputImage.Width, outputImage.Height);

            return outputImage;
        }

        /// <summary>
        /// Starts the interpreter at pythonEnvPath, with forward slashes turned into backslashes,
        /// and passes the quoted script path, the quoted config path and then pythonArgs as given.
        /// Any values in pythonArgs that contain spaces must therefore already be quoted. The call
        /// blocks until the script exits, shows its console, and returns true without reading the
        /// exit code; a failure to start is raised as an exception.
        /// </summary>
        public static bool RunPythonScript(string pythonArgs, string pythonScriptPath, string pythonEnvPath, string configPath)
        {
            var pr = new Process
            {
                StartInfo = new ProcessStartInfo($@"{pythonEnvPath.Replace("/", "\\")}", $@"""{pythonScriptPath}"" ""{configPath}"" {pythonArgs}")
                {
                    RedirectStandardOutput = false,
                    RedirectStandardError = false,
                    UseShellExecute = false,
                    CreateNoWindow = false,
                }
            };

            pr.Start();
            pr.WaitForExit();
            pr.Close();



            return true;
        }

        /// <summary>
        /// Searches the PATH entries in order and returns the full path of the first python.exe
        /// that exists, or null if none is found.
        /// </summary>
        public static string FindPythonExecutable()
        {
            // Trova il percorso dell'eseguibile Python nel PATH di sistema
            string[] paths = Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator);
            foreach (string path in paths)
            {
                string fullPath = Path.Combine(path, "python.exe");
                if (File.Exists(fullPath))
                {
                    return fullPath;
                }
            }
            return null; // Restituisce null se non trova alcun eseguibile di Python nel PATH
        }
    }
}
