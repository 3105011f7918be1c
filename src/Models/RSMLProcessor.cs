/*
 * Reads root polylines from an RSML file and draws them into a mask image. ExtractPoints returns
 * one point list per rootnavspline element, in document order. CreateMask joins each list's
 * consecutive points with 2-pixel white lines on a black bitmap, so its width and height should
 * match the image the coordinates refer to.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace RootEX_GUI.Models
{
    public class RSMLProcessor
    {
        public List<List<Point>> ExtractPoints(string rsmlFilePath)
        {
            List<List<Point>> plantsPoints = new List<List<Point>>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the file.
            doc.XmlResolver = null;
            doc.Load(rsmlFilePath);

            XmlNodeList rootNodes = doc.SelectNodes("//rootnavspline");
            foreach (XmlNode node in rootNodes)
            {
                List<Point> points = new List<Point>();
                // The ".//" path matches point elements at any depth under this spline, not only
                // its direct children.
                XmlNodeList pointNodes = node.SelectNodes(".//point");
                foreach (XmlNode pointNode in pointNodes)
                {
                    // A missing or non-integer x or y attribute, such as "12.5", throws and aborts
                    // the whole extraction.
                    int x = int.Parse(pointNode.Attributes["x"].Value);
                    int y = int.Parse(pointNode.Attributes["y"].Value);
                    points.Add(new Point(x, y));
                }
                plantsPoints.Add(points);
            }
            return plantsPoints;
        }

        public Bitmap CreateMask(int width, int height, List<List<Point>> points)
        {
            Bitmap mask = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(mask))
            {
                g.Clear(Color.Black);
                using (Pen pen = new Pen(Color.White, 2))
                {
                    foreach (var plant in points)
                    {
                        // Three points draw segments 0–1 and 1–2; a list with zero or one point
                        // draws nothing.
                        for (int i = 0; i < plant.Count - 1; i++)
                        {
                            g.DrawLine(pen, plant[i], plant[i + 1]);
                        }
                    }
                }
            }
            // The caller owns the returned Bitmap and is responsible for disposing it.
            return mask;
        }
    }
}
