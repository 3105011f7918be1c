/*
 * Opens a window that reads a photo and a mask from disk. It shows them beside a third image in
 * which the photo is darkened wherever the mask is black. The constructor builds everything at
 * once, so a size mismatch or an unreadable file fails during construction. The three bitmaps are
 * held by the picture boxes and released in Dispose.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RootEX_GUI
{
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

            // Both bitmaps are released before the throw, since no picture box holds them yet.
            if (originalImg.Width != maskImg.Width || originalImg.Height != maskImg.Height)
            {
                originalImg.Dispose();
                maskImg.Dispose();
                throw new InvalidOperationException("The mask image must be the same size as the original image.");
            }

            Bitmap highlightedImage = new Bitmap(originalImg.Width, originalImg.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Black mask pixels move the photo 60% toward black: a red of 200 becomes 200 × 0.4 +
            // 0 × 0.6 = 80. Any other mask pixel copies the photo pixel unchanged, so the masked
            // root areas keep their brightness.
            float blendAmount = 0.6f;

            for (int y = 0; y < originalImg.Height; y++)
            {
                for (int x = 0; x < originalImg.Width; x++)
                {
                    Color originalPixel = originalImg.GetPixel(x, y);
                    Color maskPixel = maskImg.GetPixel(x, y);

                    if (maskPixel.R == 0 && maskPixel.G == 0 && maskPixel.B == 0)
                    {
                        // The cast truncates, so 201 × 0.4 = 80.4 gives 80.
                        int redValue = (int)(originalPixel.R * (1 - blendAmount) + maskPixel.R * blendAmount);
                        int greenValue = (int)(originalPixel.G * (1 - blendAmount) + maskPixel.G * blendAmount);
                        int blueValue = (int)(originalPixel.B * (1 - blendAmount) + maskPixel.B * blendAmount);

                        // Alpha comes from the photo.
                        highlightedImage.SetPixel(x, y, Color.FromArgb(originalPixel.A, redValue, greenValue, blueValue));
                    }
                    else
                    {
                        highlightedImage.SetPixel(x, y, originalPixel);
                    }
                }
            }

            // The three boxes sit at x 0, 500 and 1000, each 500×600, stretching their images
            // whatever their aspect.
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
                // Each picture box's image is disposed with the form, which covers the three
                // bitmaps made in DisplayImages.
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
}
