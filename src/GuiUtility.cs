/*
 * Edits and loads the traced roots of a plant image. An RSML XML file is opened through a file
 * dialog, and its file-key names a JPEG that is loaded twice: at full size, and as a copy shrunk
 * to fit the primary screen. Root points read from the XML are scaled from full-image coordinates
 * into that copy's pixels. Each root keeps an ordered RootsPoints list and SplinePoints segments
 * built from it. AddPoint and RemovePoint edit RootsPoints in place, looking up the plant and root
 * by id on each access, and do not rebuild SplinePoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace RootEX_GUI
{
    public static class GuiUtility
    {


        /// <summary>
        /// Adds the seven columns in display order. Each Name is the key for looking a column up in
        /// dgv.Columns, while HeaderText is only the caption shown.
        /// </summary>
        public static void AddDataGridViewColumns(DataGridView dgv)
        {
            dgv.Columns.AddRange(new DataGridViewColumn[]{
                new DataGridViewCheckBoxColumn { HeaderText = "Visible", Name = "checkBoxVisible" },
                new DataGridViewTextBoxColumn { HeaderText = "Plants", Name = "Plant" },
                new DataGridViewTextBoxColumn { HeaderText = "Root", Name = "Root" },
                new DataGridViewCheckBoxColumn { HeaderText = "Modify", Name = "modifychbox" },
                new DataGridViewButtonColumn { HeaderText = "Delete", Name = "btnDel" },
                new DataGridViewTextBoxColumn { HeaderText = "Root type", Name = "type" },
                new DataGridViewTextBoxColumn { HeaderText = "Secondary ID", Name = "sID" }
            });
        }
        /// <summary>
        /// Removes the stored point that FindClosestPoint picks for the click. It acts on a
        /// secondary root when secondaryRootId is zero or more, otherwise on the primary root. Any
        /// negative secondaryRootId picks the primary root here, whereas LeftClick treats only -1
        /// that way. List.Remove drops only the first equal Point, so a duplicated coordinate
        /// remains once. A plantID not in PlantsList makes FindIndex return -1 and the indexer
        /// throw; an unknown root id makes Find return null and the next access throw.
        /// </summary>
        public static void RemovePoint(int plantID, int rootID, Point imagePoint, ImagePlant imgPlant, int secondaryRootId)
        {
            var primaryRoot = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots
        .Find(p => p.Id == rootID);
            Point nearestPoint = new Point();
            int index = 0;
            if (secondaryRootId >= 0)
            {
                var secondaryRoot = primaryRoot.SecondaryRoots.Find(p => p.Id == secondaryRootId);
                nearestPoint = Utility.FindClosestPoint(secondaryRoot.RootsPoints, imagePoint);
                secondaryRoot.RootsPoints.Remove(nearestPoint);
            }
            else
            {
                nearestPoint = Utility.FindClosestPoint(primaryRoot.RootsPoints, imagePoint);
                index = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots
                    .FindIndex(p => p.Id == rootID);
                imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[index].RootsPoints.Remove(nearestPoint);
            }


        }

        /// <summary>
        /// Inserts the clicked point into the root through LeftClick, then marks it on screen. The
        /// dot is drawn straight onto the PictureBox surface with CreateGraphics, so it is not part
        /// of the control's image and is lost at the next repaint unless the points are drawn
        /// again. FillEllipse puts the 7x7 box's top-left corner at imagePoint, so the dot lies
        /// below and to the right of the click.
        /// </summary>
        public static void AddPoint(int plantID, int rootID, MouseEventArgs e, Point imagePoint, PictureBox pcbPlant, ImagePlant imgPlant, bool isSelectingSource, bool isSelectingTip, int secondaryRootId)
        {
            // The model is updated before drawing, so an exception from LeftClick, such as one for
            // an unknown id, leaves no dot on screen.
            LeftClick(e, plantID, rootID, imagePoint, imgPlant, isSelectingSource, isSelectingTip, secondaryRootId);


            using (Graphics gr = pcbPlant.CreateGraphics())
            {
                gr.FillEllipse(Brushes.Black, imagePoint.X, imagePoint.Y, 7, 7);
            }

        }


        /// <summary>
        /// Puts the clicked point after the start point of the nearest spline segment, or moves it
        /// to the root's source or tip when the click extends the root there.
        /// </summary>
        private static void LeftClick(MouseEventArgs e, int plantID, int rootID, Point imagePoint, ImagePlant imgPlant, bool isSelectingSource, bool isSelectingTip, int secondaryRootId)
        {


            var closestPointPerSegment = new List<Point>();
            Point closestSplinePoint = new Point(0, 0);
            int closestSegmentIndex = 0;
            // rootIndex is -1 when rootID is not among the plant's primary roots, and the indexing
            // below then throws.
            var rootIndex = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots
            .FindIndex(p => p.Id == rootID);



            // Any secondaryRootId other than -1, negative values included, is looked up as a
            // secondary root. Find returns null when no secondary root has that id.
            SecondaryRoot secondaryRoot = new SecondaryRoot();
            List<SplineHierarchy> listRoots = new List<SplineHierarchy>();
            if (secondaryRootId == -1)
            {
                listRoots = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SplinePoints;
            }
            else
            {
                secondaryRoot = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId);
                listRoots = secondaryRoot.SplinePoints;
            }
            // Finds the point nearest the click in each spline segment, then picks the nearest of
            // those, so the segment index matches closestPointPerSegment.
            foreach (var item in listRoots)
            {
                closestPointPerSegment.Add(Utility.FindClosestPoint(item.AllPoints, imagePoint));
            }
            closestSplinePoint = Utility.FindClosestPoint(closestPointPerSegment, imagePoint);
            // When two segments share the nearest point, such as a common end point, IndexOf
            // returns the earlier segment.
            closestSegmentIndex = closestPointPerSegment.IndexOf(closestSplinePoint);
            if (secondaryRootId == -1)
            {
                var hierarchy = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SplinePoints[closestSegmentIndex];

                // The new point goes right after the segment's start point. For example, with
                // RootsPoints [A, B, C] and segments starting at A and B, a click nearest the
                // second segment gives IndexOf(B) = 1, so the point is inserted at 2, giving [A,
                // B, P, C]. If InitP is not in RootsPoints, IndexOf gives -1 and the point goes to
                // the front.
                var insertIndex = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.IndexOf(hierarchy.InitP);
                imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Insert(insertIndex + 1, imagePoint);
            }
            else
            {
                var hierarchy = secondaryRoot.SplinePoints[closestSegmentIndex];

                var insertIndex = secondaryRoot.RootsPoints.IndexOf(hierarchy.InitP);
                imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Insert(insertIndex + 1, imagePoint);

            }

            if (isSelectingSource == false || isSelectingTip == false)
            {
                // Only a primary root whose nearest spline point equals its first point gets a new
                // source. The point inserted above moves to the front, so it is in the list once.
                if ((closestSplinePoint == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.First()) && secondaryRootId == -1)
                {
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Remove(imagePoint);
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Insert(0, imagePoint);

                    // The new source is stored on the plant; the root's own Source property is not
                    // changed here.
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].source = imagePoint;
                    Console.WriteLine("new source");
                }
                if (secondaryRootId != -1)
                {
                    // A secondary root can only be extended at its tip, never at its source. The
                    // match is made against its last stored point after the insertion above.
                    if (closestSplinePoint == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Last())
                    {
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Remove(imagePoint);
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Add(imagePoint);
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).Tip = imagePoint;
                        Console.WriteLine("Secondary new tip");

                    }
                }
                else if (closestSplinePoint == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Last())
                {
                    // Remove then Add moves the inserted point from its place after the segment
                    // start to the end, so the click becomes the last point and the new tip.
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Remove(imagePoint);
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Add(imagePoint);

                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].Tip = imagePoint;
                    Console.WriteLine("new tip");
                }


            }
        }
        /// <summary>
        /// Cancelling the dialog returns a new empty XmlDocument rather than null; its
        /// DocumentElement is null, which lets a caller tell the two cases apart. A chosen file
        /// that is not well-formed XML makes Load throw, and the exception reaches the caller.
        /// </summary>
        public static XmlDocument OpenAndLoadRsmlFile(string rsmlFolderPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            using (var openFileDialog = CreateOpenFileDialog(rsmlFolderPath))
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    xmlDoc = LoadRsml(openFileDialog.FileName);
                    return xmlDoc;
                }
                else
                    return xmlDoc;
            }
        }

        /// <summary>
        /// The filter shows only .rsml files. RestoreDirectory puts the process's current directory
        /// back after the dialog closes, so relative paths such as settings.txt in the settings
        /// form still resolve to the same folder.
        /// </summary>
        private static OpenFileDialog CreateOpenFileDialog(string rsmlFolderPath)
        {
            return new OpenFileDialog()
            {
                Filter = "RSML Files (*.rsml)|*.rsml",
                FilterIndex = 1,
                RestoreDirectory = true,
                InitialDirectory = rsmlFolderPath
            };
        }

        private static XmlDocument LoadRsml(string filePath)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(filePath);
            return xmlDoc;

        }

        /// <summary>
        /// Reads the first file-key element anywhere in the document. A document without one makes
        /// SelectSingleNode return null and InnerText throw. The returned fileKey is the text as
        /// read, including any _gt, because LoadImages strips that only from its own copy of the
        /// string.
        /// </summary>
        public static (string fileKey, Bitmap originalImage, Bitmap backgroundImage, float aspectRatio) SetupImage(XmlDocument xmlDoc, string imgsFolderPath)
        {
            string fileKey = xmlDoc.SelectSingleNode("//file-key").InnerText;
            (var originalImage, var backgroundImage, var aspectRatio) = LoadImages(fileKey, imgsFolderPath);

            return (fileKey, originalImage, backgroundImage, aspectRatio);
        }

        private static (Bitmap originalImage, Bitmap backgroundImage, float aspectRatio) LoadImages(string fileKey, string imgsFolderPath)
        {
            // Every occurrence of _gt is removed, not only a suffix, and the image is always
            // looked for as fileKey.jpg. For example, the key plant_gt loads plant.jpg from
            // imgsFolderPath.
            fileKey = fileKey.Replace("_gt", "");
            // The loaded Image is copied into new Bitmaps and disposed, so the source file is not
            // kept locked.
            Bitmap originalImage, backgroundImage;
            using (Image photo = Image.FromFile(Path.Combine(imgsFolderPath, fileKey + ".jpg")))
            {
                originalImage = new Bitmap(photo);
                backgroundImage = new Bitmap(photo);
            }
            // The ratio is taken from the full-size copy before any resize, so it is the photo's
            // own ratio, and that is what is returned.
            float aspectRatio = (float)backgroundImage.Width / backgroundImage.Height;
            // An image that fits the screen in both directions is not resized, so both bitmaps
            // have the same size and the scale factors in AddPointsToRoot are 1.
            if (Screen.PrimaryScreen.Bounds.Height < backgroundImage.Height || Screen.PrimaryScreen.Bounds.Width < backgroundImage.Width)
            {
                // The copy fits the screen and keeps the aspect ratio. For example, a 1920x1080
                // screen and an image with ratio 1.5 give a bitmap of 1620x1080.
                int width = Math.Min(Screen.PrimaryScreen.Bounds.Width, Convert.ToInt32(Screen.PrimaryScreen.Bounds.Height * aspectRatio));
                // Convert.ToInt32 rounds to the nearest integer, so the height can be a pixel off
                // the exact ratio.
                backgroundImage = new Bitmap(backgroundImage,
                                             width,
                                             Convert.ToInt32(width / aspectRatio));
            }
            return (originalImage, backgroundImage, aspectRatio);
        }

        /// <summary>
        /// Builds a primary root from the RSML root element whose ID attribute equals rootId. The
        /// id number is the second dot-separated part, for example 3 from 1.3. An ID with fewer
        /// parts makes the array index throw, and a part that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        public static PrimaryRoot CreatePrimaryRootFromXml(XmlDocument xmlDoc, XmlNode plantNode, XmlNode rootId,
                                          Bitmap originalImage, Image backgroundImage)
        {
            PrimaryRoot rootObject = new PrimaryRoot
            {
                Id = int.Parse(rootId.Value.Split('.')[1]),
                RootsPoints = new List<Point>(),
                RootsColor = Color.AliceBlue,
                IsVisible = true
            };
            // The leading // in the XPath searches the whole document, not just plantNode, so the
            // first root element with this ID anywhere is used.
            var targetNode = plantNode.SelectSingleNode($"//root[@ID='{rootId.Value}']");
            // Only descendants of the root element's first child node are searched, unlike
            // CreateSecondaryRootFromXml, which searches the whole root element.
            var innerNodes = targetNode.FirstChild.SelectNodes(".//rootnavspline/point");

            rootObject = (PrimaryRoot)AddPointsToRoot(innerNodes, rootObject, originalImage, backgroundImage);
            // Tip and source are the last and first points in document order; a root with no
            // points makes Last throw InvalidOperationException. The spline is built once from the
            // scaled points, and AddPoint and RemovePoint do not rebuild it.
            rootObject.Tip = rootObject.RootsPoints.Last();
            rootObject.Source = rootObject.RootsPoints.First();
            rootObject.SplinePoints = Utility.GenerateSpline(rootObject.RootsPoints);
            return rootObject;
        }
        /// <summary>
        /// Follows the same steps as CreatePrimaryRootFromXml, but the id is the third
        /// dot-separated part, for example 2 from 1.3.2. Points are searched in all descendants of
        /// the root element, which includes the points of any root elements nested inside it.
        /// </summary>
        public static SecondaryRoot CreateSecondaryRootFromXml(XmlDocument xmlDoc, XmlNode plantNode, XmlNode rootId,
                                          Bitmap originalImage, Image backgroundImage)
        {
            SecondaryRoot rootObject = new SecondaryRoot
            {
                Id = int.Parse(rootId.Value.Split('.')[2]),
                RootsPoints = new List<Point>(),
                RootsColor = Color.AliceBlue,
                IsVisible = true
            };
            var targetNode = plantNode.SelectSingleNode($"//root[@ID='{rootId.Value}']");
            var innerNodes = targetNode.SelectNodes(".//rootnavspline/point");

            rootObject = (SecondaryRoot)AddPointsToRoot(innerNodes, rootObject, originalImage, backgroundImage);
            rootObject.Tip = rootObject.RootsPoints.Last();
            rootObject.Source = rootObject.RootsPoints.First();
            rootObject.SplinePoints = Utility.GenerateSpline(rootObject.RootsPoints);
            return rootObject;
        }

        /// <summary>
        /// Appends the scaled points to root.RootsPoints in document order and returns the same
        /// object, so callers can cast the result back to the type they passed in.
        /// </summary>
        private static Root AddPointsToRoot(XmlNodeList pointNodes, Root root, Bitmap originalImage, Image backgroundImage)
        {
            // Parsing with en-US reads '.' as the decimal separator whatever the machine's
            // regional settings are, so a value such as 1234.5 is not misread.
            var culture = new System.Globalization.CultureInfo("en-US");


            // Calculate the scaling factors for the x and y coordinates
            double scaleX = (double)originalImage.Width / backgroundImage.Width;
            double scaleY = (double)originalImage.Height / backgroundImage.Height;

            // For example, a 4000x3000 photo shown as 1440x1080 gives scale factors of about 2.78,
            // so the XML point (2000, 1500) becomes (720, 540). The int cast truncates toward
            // zero.
            foreach (XmlNode pointNode in pointNodes)
            {

                // A point element without an x or y attribute makes the indexer return null and
                // the Value access throw.
                var xOriginal = double.Parse(pointNode.Attributes["x"].Value, culture);
                var yOriginal = double.Parse(pointNode.Attributes["y"].Value, culture);

                // Divide the x and y coordinates by the scaling factors

                Point point = new Point((int)(xOriginal / scaleX), (int)(yOriginal / scaleY));
                root.RootsPoints.Add(point);

            }
            return root;
        }

    }
}
