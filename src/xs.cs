using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace RootEX_GUI
{
    /// <summary>
    /// Form that shows the photo, its mask and a blended preview side by side, each in a fixed
    /// 500x600 box stretched to fit.
    /// </summary>
    public class ShowMask : Form
    {

        private string originalImagePath { get; set; }
        private string maskImagePath { get; set; }
        private System.ComponentModel.IContainer components = null;

        public ShowMask(string originalImagePath, string maskImagePath)
        {
            InitializeComponent();
            this.originalImagePath = originalImagePath;
            this.maskImagePath = maskImagePath;
            this.DisplayImages();
        }

        private void DisplayImages()
        {
            // Both bitmaps stay open for the life of the form because the picture boxes below
            // display them directly; Dispose releases them.
            Bitmap originalImg = new Bitmap(originalImagePath);
            Bitmap maskImg = new Bitmap(maskImagePath);

            this.Width = originalImg.Width;
            this.Height = originalImg.Height;

            if (originalImg.Width != maskImg.Width || originalImg.Height != maskImg.Height)
            {
                // Thrown from the constructor, so a size mismatch means the form is never shown;
                // the caller has to handle it.
                originalImg.Dispose();
                maskImg.Dispose();
                throw new InvalidOperationException("The mask image must be the same size as the original image.");
            }

            Bitmap highlightedImage = new Bitmap(originalImg.Width, originalImg.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            float blendAmount = 0.6f;

            for (int y = 0; y < originalImg.Height; y++)
            {
                for (int x = 0; x < originalImg.Width; x++)
                {
                    Color originalPixel = originalImg.GetPixel(x, y);
                    Color maskPixel = maskImg.GetPixel(x, y);

                    // Only pure black mask pixels are blended; every other mask value copies the
                    // photo pixel unchanged.
                    if (maskPixel.R == 0 && maskPixel.G == 0 && maskPixel.B == 0)
                    {
                        // The mask channel here is always 0, so this scales the photo down to 40%:
                        // a red value of 200 becomes (int)(200 * 0.4) = 80.
                        int redValue = (int)(originalPixel.R * (1 - blendAmount) + maskPixel.R * blendAmount);
                        int greenValue = (int)(originalPixel.G * (1 - blendAmount) + maskPixel.G * blendAmount);
                        int blueValue = (int)(originalPixel.B * (1 - blendAmount) + maskPixel.B * blendAmount);

                        // The photo's own alpha is kept so transparent areas stay transparent in
                        // the preview.
                        highlightedImage.SetPixel(x, y, Color.FromArgb(originalPixel.A, redValue, greenValue, blueValue));
                    }
                    else
                    {
                        // Non-black mask pixels pass the original colour through untouched.
                        highlightedImage.SetPixel(x, y, originalPixel);
                    }
                }
            }

            PictureBox originalPictureBox = new PictureBox
            {
                Image = originalImg,
                SizeMode = PictureBoxSizeMode.StretchImage,
                Width = 500,
                Height = 600,
                Left = 0,
                Top = 0
            };

            PictureBox maskPictureBox = new PictureBox
            {
                Image = maskImg,
                SizeMode = PictureBoxSizeMode.StretchImage,
                Width = 500,
                Height = 600,
                Left = 500,
                Top = 0
            };

            PictureBox highlightedPictureBox = new PictureBox
            {
                Image = highlightedImage,
                SizeMode = PictureBoxSizeMode.StretchImage,
                Width = 500,
                Height = 600,
                Left = 1000,
                Top = 0
            };


            this.Controls.Add(originalPictureBox);
            this.Controls.Add(maskPictureBox);
            this.Controls.Add(highlightedPictureBox);
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                foreach (PictureBox pictureBox in Controls.OfType<PictureBox>())
                    pictureBox.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ShowMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1184, 511);
            this.Name = "ShowMask";
            this.Text = "ShowMask";
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Holds 200 distinct opaque colours in random order, used to tell roots apart when drawing.
    /// </summary>
    public class ColorItem
    {
        /// <summary>
        /// Filled once in the constructor; callers read it but cannot replace the list.
        /// </summary>
        public List<Color> ColorList { get; } = new List<Color>();
        private List<Color> colorListTmp;


        public ColorItem()
        {
            colorListTmp = GetRandomColorPalette();
            ShuffleColors(colorListTmp);
            foreach (var item in colorListTmp)
            {
                ColorList.Add(item);
            }

        }


        /// <summary>
        /// Draws 200 colours and compares them by their R,G,B text, so the alpha-255 colours never
        /// repeat; the retry loop ends quickly because 200 is tiny against about 16.7 million
        /// colours.
        /// </summary>
        public List<Color> GetRandomColorPalette()
        {
            Random rand = new Random();
            HashSet<string> colorSet = new HashSet<string>();
            List<Color> palette = new List<Color>();

            for (int i = 0; i < 200; i++)
            {
                Color color;
                string colorStr;
                do
                {
                    color = Color.FromArgb(255, rand.Next(256), rand.Next(256), rand.Next(256));
                    colorStr = $"{color.R},{color.G},{color.B}";
                }
                while (colorSet.Contains(colorStr));

                colorSet.Add(colorStr);
                palette.Add(color);
            }

            return palette;
        }
        /// <summary>
        /// Fisher-Yates shuffle in place; a list of zero or one item is left as it is.
        /// </summary>
        private void ShuffleColors(List<Color> colorList)
        {
            // A new Random seeded from the clock is created here too; two made close together can
            // repeat the same sequence.
            Random rand = new Random();
            int n = colorList.Count;
            // Each position i takes a random item from 0..i, so every ordering is equally likely.
            for (int i = n - 1; i > 0; i--)
            {
                int j = rand.Next(i + 1);
                Color temp = colorList[i];
                colorList[i] = colorList[j];
                colorList[j] = temp;
            }
        }
    }
    /// <summary>
    /// Helpers that build the root table, edit root points after mouse clicks, and load annotation
    /// files with their photos.
    /// </summary>
    public static class GuiUtility
    {


        public static void AddDataGridViewColumns(DataGridView dgw)
        {
            dgw.Columns.AddRange(new DataGridViewColumn[]{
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
        /// Removes the point nearest the click from the secondary root when secondaryRootId is zero
        /// or more, otherwise from the primary root.
        /// </summary>
        public static void RemovePoint(int plantID, int rootID, Point imagePoint, ImagePlant imgPlant, int secondaryRootId)
        {
            // The plant and the root must exist; Find returns null when there is no match, and the
            // use of it on the next lines then fails.
            var primaryRoot = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots
        .Find(p => p.Id == rootID);
            Point nearestPoint = new Point();
            int index = 0;
            if (secondaryRootId >= 0)
            {
                var secondaryRoot = primaryRoot.SecondaryRoots.Find(p => p.Id == secondaryRootId);
                nearestPoint = Utility.FindClosestPoint(secondaryRoot.RootsPoints, imagePoint);
                // List.Remove deletes only the first equal Point, so when a point appears twice
                // only one copy goes.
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
        /// Updates the model first, then paints a 7x7 black dot straight onto the control. That dot
        /// is not kept and disappears at the next repaint.
        /// </summary>
        public static void AddPoint(int plantID, int rootID, MouseEventArgs e, Point imagePoint, PictureBox pcbPlant, ImagePlant imgPlant, bool isSelectingSource, bool isSelectingTip, int secondaryRootId)
        {
            leftCLick(e, plantID, rootID, imagePoint, imgPlant, isSelectingSource, isSelectingTip, secondaryRootId);


            using (Graphics gr = pcbPlant.CreateGraphics())
            {
                gr.FillEllipse(Brushes.Black, imagePoint.X, imagePoint.Y, 7, 7);
            }

        }


        /// <summary>
        /// Puts the clicked point after the start point of the nearest spline segment, or moves it
        /// to the root's source or tip when the click extends the root there.
        /// </summary>
        private static void leftCLick(MouseEventArgs e, int plantID, int rootID, Point imagePoint, ImagePlant imgPlant, bool isSelectingSource, bool isSelectingTip, int secondaryRootId)
        {


            var imagePointTmpList = new List<Point>();
            Point closestImagePointPB = new Point(0, 0);
            int closestImagePointPBIndex = 0;
            var rootIndex = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots
            .FindIndex(p => p.Id == rootID);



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
            // those, so the segment index matches imagePointTmpList.
            foreach (var item in listRoots)
            {
                imagePointTmpList.Add(Utility.FindClosestPoint(item.AllPoints, imagePoint));
            }
            closestImagePointPB = Utility.FindClosestPoint(imagePointTmpList, imagePoint);
            closestImagePointPBIndex = imagePointTmpList.IndexOf(closestImagePointPB);
            if (secondaryRootId == -1)
            {
                var hierarchy = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SplinePoints[closestImagePointPBIndex];

                // If InitP is not in RootsPoints, IndexOf gives -1 and the point is inserted at
                // index 0.
                var insertIndex = imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.IndexOf(hierarchy.InitP);
                imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Insert(insertIndex + 1, imagePoint);
            }
            else
            {
                var hierarchy = secondaryRoot.SplinePoints[closestImagePointPBIndex];

                var insertIndex = secondaryRoot.RootsPoints.IndexOf(hierarchy.InitP);
                imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Insert(insertIndex + 1, imagePoint);

            }

            // This is true unless both flags are set, so the source and tip extension only happens
            // when the user is not selecting both at once.
            if (isSelectingSource == false || isSelectingTip == false)
            {
                // Only a primary root whose nearest spline point equals its first point gets a new
                // source. The point inserted above moves to the front, so it is in the list once.
                if ((closestImagePointPB == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.First()) && secondaryRootId == -1)
                {
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Remove(imagePoint);
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Insert(0, imagePoint);

                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].source = imagePoint;
                    Console.WriteLine("new source");
                }
                // Secondary roots only get a new tip here; their source is never moved.
                if (secondaryRootId != -1)
                {
                    if (closestImagePointPB == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Last())
                    {
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Remove(imagePoint);
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).RootsPoints.Add(imagePoint);
                        imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].SecondaryRoots.Find(p => p.Id == secondaryRootId).Tip = imagePoint;
                        Console.WriteLine("Secondary new tip");

                    }
                }
                else if (closestImagePointPB == imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Last())
                {
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Remove(imagePoint);
                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].RootsPoints.Add(imagePoint);

                    imgPlant.PlantsList[imgPlant.PlantsList.FindIndex(p => p.id == plantID)].primaryRoots[rootIndex].Tip = imagePoint;
                    Console.WriteLine("new tip");
                }


            }
        }
        /// <summary>
        /// Returns an empty XmlDocument if the dialog is cancelled, so callers must check for a
        /// missing root element.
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

        public static (string fileKey, Bitmap originalImage, Bitmap backgroundImage, float aspaectRation) SetupImage(XmlDocument xmlDoc, string imgsFolderPath)
        {
            // Throws NullReferenceException if the file has no file-key element.
            string fileKey = xmlDoc.SelectSingleNode("//file-key").InnerText;
            (var originalImage, var backgroundImage, var aspaectRation) = LoadImages(fileKey, imgsFolderPath);

            return (fileKey, originalImage, backgroundImage, aspaectRation);
        }

        private static (Bitmap originalImage, Bitmap backgroundImage, float aspaectRation) LoadImages(string fileKey, string imgsFolderPath)
        {
            // Annotation keys may end in "_gt"; the photo is stored as the plain key with ".jpg"
            // added.
            fileKey = fileKey.Replace("_gt", "");
            // The loaded Image is copied into new Bitmaps and disposed, so the source file is not
            // kept locked.
            Bitmap originalImage, backgroundImage;
            using (Image photo = Image.FromFile(Path.Combine(imgsFolderPath, fileKey + ".jpg")))
            {
                originalImage = new Bitmap(photo);
                backgroundImage = new Bitmap(photo);
            }
            float aspaectRation = (float)backgroundImage.Width / backgroundImage.Height;
            // The display copy is scaled down only when the photo is taller or wider than the
            // primary screen.
            if (Screen.PrimaryScreen.Bounds.Height < backgroundImage.Height || Screen.PrimaryScreen.Bounds.Width < backgroundImage.Width)
            {
                // The copy fits the screen and keeps the aspect ratio. For example, a 1920x1080
                // screen and an image with ratio 1.5 give a bitmap of 1620x1080.
                int width = Math.Min(Screen.PrimaryScreen.Bounds.Width, Convert.ToInt32(Screen.PrimaryScreen.Bounds.Height * aspaectRation));
                backgroundImage = new Bitmap(backgroundImage,
                                             width,
                                             Convert.ToInt32(width / aspaectRation));
            }
            return (originalImage, backgroundImage, aspaectRation);
        }

        /// <summary>
        /// Root IDs are dotted strings; the second part is the primary root's number, and it must
        /// parse as an int.
        /// </summary>
        public static PrimaryRoot CreatePrimaryRootFromXml(XmlDocument xmlDoc, XmlNode plantNode, XmlNode root,
                                          Bitmap originalImage, Image backgroundImage)
        {
            PrimaryRoot rootObject = new PrimaryRoot
            {
                Id = int.Parse(root.Value.Split('.')[1]),
                RootsPoints = new List<Point>(),
                RootsColor = Color.AliceBlue,
                IsVisible = true
            };
            // The leading "//" searches the whole document, not just plantNode, so the first root
            // with that ID anywhere is used.
            var targetNode = plantNode.SelectSingleNode($"//root[@ID='{root.Value}']");
            var innerNodes = targetNode.FirstChild.SelectNodes(".//rootnavspline/point");

            rootObject = (PrimaryRoot)AddPointsToRoot(innerNodes, rootObject, originalImage, backgroundImage);
            // The root must have at least one point, or Last() and First() throw.
            rootObject.Tip = rootObject.RootsPoints.Last();
            rootObject.Source = rootObject.RootsPoints.First();
            rootObject.SplinePoints = Utility.GenerateSpline(rootObject.RootsPoints);
            return rootObject;
        }
        public static SecondaryRoot CreateSecondaryRootFromXml(XmlDocument xmlDoc, XmlNode plantNode, XmlNode root,
                                          Bitmap originalImage, Image backgroundImage)
        {
            // The third part of the dotted ID is the secondary root's number.
            SecondaryRoot rootObject = new SecondaryRoot
            {
                Id = int.Parse(root.Value.Split('.')[2]),
                RootsPoints = new List<Point>(),
                RootsColor = Color.AliceBlue,
                IsVisible = true
            };
            var targetNode = plantNode.SelectSingleNode($"//root[@ID='{root.Value}']");
            // This searches the root's whole subtree, unlike the primary version, which searches
            // only under its first child.
            var innerNodes = targetNode.SelectNodes(".//rootnavspline/point");

            rootObject = (SecondaryRoot)AddPointsToRoot(innerNodes, rootObject, originalImage, backgroundImage);
            rootObject.Tip = rootObject.RootsPoints.Last();
            rootObject.Source = rootObject.RootsPoints.First();
            rootObject.SplinePoints = Utility.GenerateSpline(rootObject.RootsPoints);
            return rootObject;
        }

        /// <summary>
        /// Converts point coordinates from the original photo's pixels to the display bitmap's
        /// pixels.
        /// </summary>
        private static Root AddPointsToRoot(XmlNodeList pointNodes, Root root, Bitmap originalImage, Image backgroundImage)
        {
            // The en-US culture reads "12.5" the same way on any system locale.
            var culture = new System.Globalization.CultureInfo("en-US");


            // Calculate the scaling factors for the x and y coordinates
            double scaleX = (double)originalImage.Width / backgroundImage.Width;
            double scaleY = (double)originalImage.Height / backgroundImage.Height;

            foreach (XmlNode pointNode in pointNodes)
            {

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
