/*
 * Exercises the main window's output steps through reflection: saving the RSML and reopening it,
 * writing the root mask, and the ShowMask preview that blends a photo with a mask. The first two
 * tests run inside Sample.WithOpenForm, so every output folder is the working directory and
 * expected paths are built from Environment.CurrentDirectory and the sample's file key, plantA_gt.
 * The preview test builds its own two-pixel images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RootEX_GUI.Models;
using Xunit;

namespace RootEX_GUI.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedAnnotationOpensAgainWithTheSamePointsAndEditsAndAFailedWriteThrows()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                // Runs the table's click handler on row 1's delete column without setting a value,
                // so the reload is compared with the edited annotation, not with the sample as
                // written.
                Ui.ClickCell(form, "btnDel", 1, null);
                Point[][] before = imgPlant.PlantsList.SelectMany(p => p.primaryRoots)
                    .Select(r => r.RootsPoints.ToArray()).ToArray();
                string path = (string)Ui.Call(form, "SaveRsml");
                // The file goes to rsmlOutputPath, which Sample set to the working directory.
                Assert.Equal(Path.Combine(Environment.CurrentDirectory, "plantA_gt.rsml"), path);

                Ui.Call(form, "LoadAnnotation", Ui.Load(File.ReadAllText(path)));
                PrimaryRoot[] after = Ui.Get<ImagePlant>(form, "imgPlant").PlantsList.SelectMany(p => p.primaryRoots).ToArray();
                Assert.Equal(before.Length, after.Length);
                // The sample had one secondary root, 1.1.1, and none may come back after the edit
                // and reload.
                Assert.All(after, r => Assert.Empty(r.SecondaryRoots));
                for (int i = 0; i < before.Length; i++)
                {
                    Assert.Equal(before[i].Length, after[i].RootsPoints.Count);
                    // Save and load may move a coordinate by one pixel either way, so a saved 320
                    // may read back as 319 or 321.
                    Assert.All(before[i].Zip(after[i].RootsPoints, (b, a) => (b, a)), pair =>
                        Assert.True(Math.Abs(pair.a.X - pair.b.X) <= 1 && Math.Abs(pair.a.Y - pair.b.Y) <= 1));
                }

                // Points the private output folder at a directory that is never created, so the
                // write must fail.
                typeof(Form1).GetField("rsmlOutputPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Path.Combine(Environment.CurrentDirectory, "missing"));
                // Reflection wraps the thrown exception, so the DirectoryNotFoundException is
                // checked as the inner one.
                var error = Assert.Throws<TargetInvocationException>(() => Ui.Call(form, "SaveRsml"));
                Assert.IsType<DirectoryNotFoundException>(error.InnerException);
            });
        }

        [Fact]
        public void MaskIsWhiteAlongRootsAndBlackElsewhere()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                string dir = Environment.CurrentDirectory;
                string maskPath = (string)Ui.Call(form, "MakeMask");
                Assert.Equal(Path.Combine(dir, "plantA_gt.png"), maskPath);
                // Takes the second point of the last root that RSMLProcessor reads from
                // plantA_gt.rsml as a pixel on a root line.
                Point onRoot = new RSMLProcessor().ExtractPoints(Path.Combine(dir, "plantA_gt.rsml")).Last()[1];
                using (Bitmap mask = new Bitmap(maskPath))
                {
                    Assert.Equal(new Size(1200, 900), mask.Size);
                    Assert.Equal(Color.White.ToArgb(), mask.GetPixel(onRoot.X, onRoot.Y).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), mask.GetPixel(onRoot.X + 40, onRoot.Y).ToArgb());
                }
            });
        }

        [Fact]
        public void PreviewDarkensPhotoUnderBlackMaskOnly()
        {
            Ui.InTempDirectory(dir =>
            {
                using (Bitmap photo = new Bitmap(2, 1))
                using (Bitmap mask = new Bitmap(2, 1))
                {
                    photo.SetPixel(0, 0, Color.FromArgb(200, 100, 50));
                    photo.SetPixel(1, 0, Color.FromArgb(200, 100, 50));
                    mask.SetPixel(0, 0, Color.Black);
                    mask.SetPixel(1, 0, Color.White);
                    // PNG is lossless, so the test colours are read back exactly; JPEG could alter
                    // them.
                    photo.Save("photo.png", ImageFormat.Png);
                    mask.Save("mask.png", ImageFormat.Png);
                }
                using (ShowMask preview = new ShowMask("photo.png", "mask.png"))
                {
                    Bitmap blend = (Bitmap)((PictureBox)preview.Controls[2]).Image;
                    Color dark = blend.GetPixel(0, 0);
                    // 40% in float arithmetic: 200 gives 79 or 80.
                    Assert.True(dark.R >= 79 && dark.R <= 80 && dark.G >= 39 && dark.G <= 40 && dark.B >= 19 && dark.B <= 20);
                    // The pixel under the white mask must keep its colour exactly.
                    Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), blend.GetPixel(1, 0).ToArgb());
                }
            });
        }
    }
}
