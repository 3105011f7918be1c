/*
 * Exports an ImagePlant's annotations as RSML-style XML. ConvertToRSMLData walks the plants, their
 * primary roots and each primary's secondary roots, and nests them as root elements with dotted
 * hierarchical ids. It rescales every point from the displayed image to the unscaled bitmap
 * through transformPointsToRSMLPoints. SerializeToRSML then writes the object tree with
 * XmlSerializer, which takes its tag and attribute names from the attributes on the data classes
 * below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace RootEX_GUI
{


    public class RSML
    {
        public static RSMLData ConvertToRSMLData(ImagePlant imagePlant, double aspect, PictureBox pcbPlant, System.Drawing.Image backgroundImage, Bitmap notResizedImg)
        {
            List<RSMLPlant> RSMLplantlist = new List<RSMLPlant>();

            // Plant numbers start at 1 and follow PlantsList order rather than Plant.id; each
            // number is the first part of every id written for that plant.
            int cnt = 1;
            foreach (Plant pl in imagePlant.PlantsList)
            {
                //creo il root che contiene le primary e le rispettive secondary

                List<RSMLRoot> RSMLprimaryRootList = new List<RSMLRoot>();


                // Ids are visited in list order, and each one is resolved back with FindIndex,
                // which returns the first primary root carrying that id.
                foreach (int key in pl.getAllIds())
                {
                    int primIndex = pl.primaryRoots.FindIndex(p => p.Id == key);
                    List<RSMLRoot> RSMLsecondaryRootList = new List<RSMLRoot>();
                    foreach (SecondaryRoot sr in pl.primaryRoots[primIndex].SecondaryRoots)
                    {
                        // A secondary id joins the plant number, primary id and secondary id with
                        // dots, so plant 2, primary 3, secondary 1 gives "2.3.1". Separation and
                        // tension are fixed values and are not read from the roots.
                        RSMLsecondaryRootList.Add(new RSMLRoot
                        {
                            Id = cnt + "." + key + "." + sr.Id,
                            Label = "secondary",
                            geometry = new Geometry()
                            {
                                rnSpline = new rootnavspline()
                                {
                                    controlpointseparation = 50,
                                    tension = 0.5f,
                                    rootPoint = transformPointsToRSMLPoints(sr.RootsPoints, aspect, pcbPlant, backgroundImage, notResizedImg)
                                }
                            }
                        });
                        
                    }


                    // The primary's secondaries are attached as its nested root list, so they
                    // appear as child root elements of the primary.
                    RSMLprimaryRootList.Add(new RSMLRoot
                    {
                        Id = cnt + "." + key,
                        Label = "primary",
                        geometry = new Geometry()
                        {
                            rnSpline = new rootnavspline()
                            {
                                controlpointseparation = 50,
                                tension = 0.5f,
                                rootPoint = transformPointsToRSMLPoints(pl.primaryRoots[primIndex].RootsPoints, aspect, pcbPlant, backgroundImage, notResizedImg)
                            }
                        },
                        root = RSMLsecondaryRootList
                    });
                }

                RSMLplantlist.Add(new RSMLPlant
                {
                    Id = cnt.ToString(),
                    Label = "barley",
                    annotations = "annotation",
                    root = RSMLprimaryRootList
                });

                cnt++;

            }



            // Apart from FileKey, the metadata is fixed text; LastModified is the local time
            // formatted with the current culture.
            return new RSMLData
            {
                Metadata = new Metadata
                {
                    Version = "1.0",
                    Unit = "pixel",
                    Resolution = "xxx dpi",
                    LastModified = DateTime.Now.ToString(),
                    Software = "RSMLGenerator",
                    User = "User123",
                    FileKey = imagePlant.ImageName
                },
                Scene = new Scene
                {
                    Plants = RSMLplantlist
                }
            };
        }



        /// <summary>
        /// Any error while writing, such as a bad path, is passed on to the caller, so a file that
        /// was not written is never taken as saved.
        /// </summary>
        public static void SerializeToRSML(RSMLData data, string filePath)
        {
            // The serializer builds its mapping from the XmlRoot, XmlElement and XmlAttribute
            // attributes on RSMLData and the classes it reaches.
            XmlSerializer serializer = new XmlSerializer(typeof(RSMLData));
            // StreamWriter creates the file or overwrites an existing one. The using block closes
            // it even when serialization throws.
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, data);
            }

        }

        /// <summary>
        /// Maps points from displayed-image pixels to the unscaled bitmap by the ratio of sizes on
        /// each axis. For example, a 2000-pixel-wide original shown at 500 gives a ratio of 4, so
        /// x=120 becomes 480. Convert.ToInt32 rounds to the nearest integer, with halves going to
        /// the even number, rather than truncating.
        /// </summary>
        public static List<RSMLPoint> transformPointsToRSMLPoints(List<Point> points, double aspect, PictureBox pcbPlant, Image backgroundImage, Bitmap notResizedImg)
        {
            List<RSMLPoint> rsmlPoints = new List<RSMLPoint>();

            foreach (Point point in points)
            {
                double widthRatio = Convert.ToDouble(notResizedImg.Width) / Convert.ToDouble(backgroundImage.Width);
                double heightRatio = Convert.ToDouble(notResizedImg.Height) / Convert.ToDouble(backgroundImage.Height);
                rsmlPoints.Add(new RSMLPoint(Convert.ToInt32(point.X * widthRatio), Convert.ToInt32(point.Y * heightRatio)));
                
            }
            return rsmlPoints;
        }
    }

    /// <summary>
    /// XmlRoot names the top element rsml; the two properties become its metadata and scene
    /// children.
    /// </summary>
    [XmlRoot("rsml")]
    public class RSMLData
    {
        [XmlElement("metadata")]
        public Metadata Metadata { get; set; }

        [XmlElement("scene")]
        public Scene Scene { get; set; }
    }
    public class Metadata
    {

        [XmlElement("version")]
        public string Version { get; set; }

        [XmlElement("unit")]
        public string Unit { get; set; }

        [XmlElement("resolution")]
        public string Resolution { get; set; }

        [XmlElement("last-modified")]
        public string LastModified { get; set; }

        [XmlElement("software")]
        public string Software { get; set; }

        [XmlElement("user")]
        public string User { get; set; }

        [XmlElement("file-key")]
        public string FileKey { get; set; }

    }
    public class Scene
    {
        /// <summary>
        /// A list marked XmlElement is written as repeated plant elements directly under scene,
        /// with no element wrapping the list.
        /// </summary>
        [XmlElement("plant")]
        public List<RSMLPlant> Plants { get; set; }
    }



    /// <summary>
    /// Both settings are written as attributes of the rootnavspline element, and each point as a
    /// repeated point child.
    /// </summary>
    public class rootnavspline
    {
        [XmlAttribute("controlpointseparation")]
        public int controlpointseparation { get; set; }

        [XmlAttribute("tension")]
        public float tension { get; set; }

        [XmlElement("point")]
        public List<RSMLPoint> rootPoint { get; set; }
    }
    public class RSMLPlant
    {
        [XmlAttribute("ID")]
        public string Id { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlElement("annotations")]
        public string annotations { get; set; }

        [XmlElement("root")]
        public List<RSMLRoot> root { get; set; }
    }
    public class RSMLRoot
    {
        [XmlAttribute("ID")]
        public string Id { get; set; }

        [XmlAttribute("label")]
        public string Label { get; set; }

        [XmlElement("geometry")]
        public Geometry geometry { get; set; }

        /// <summary>
        /// This list refers back to the same class, so a primary's secondaries serialize as root
        /// elements nested inside it. Secondaries leave it null, and nothing is written for it.
        /// </summary>
        [XmlElement("root")]
        public List<RSMLRoot> root { get; set; }
    }

    public class Geometry
    {
        [XmlElement("rootnavspline")]
        public rootnavspline rnSpline { get; set; }
    }


    public class RSMLPoint
    {
        [XmlAttribute("x")]
        public int X { get; set; }

        [XmlAttribute("y")]
        public int Y { get; set; }
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create points when reading.
        /// </summary>
        public RSMLPoint() { }
        public RSMLPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

    }
}
