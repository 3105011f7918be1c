using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace RootEX_GUI.Tests
{
    /// <summary>
    /// A small annotation: plant 1 with primaries 1 (and its secondary 1) and 2, plant 2 with
    /// primary 1, on a 1200x900 photo.
    /// </summary>
    static class Sample
    {
        public const string Rsml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<rsml><metadata><file-key>plantA_gt</file-key></metadata><scene>
  <plant ID=""1"">
    <root ID=""1.1""><geometry><rootnavspline>
      <point x=""300"" y=""60""/><point x=""320"" y=""300""/><point x=""290"" y=""520""/><point x=""310"" y=""780""/>
    </rootnavspline></geometry>
      <root ID=""1.1.1""><geometry><rootnavspline>
        <point x=""320"" y=""300""/><point x=""420"" y=""380""/><point x=""500"" y=""500""/>
      </rootnavspline></geometry></root>
    </root>
    <root ID=""1.2""><geometry><rootnavspline>
      <point x=""300"" y=""60""/><point x=""220"" y=""400""/><point x=""180"" y=""700""/>
    </rootnavspline></geometry></root>
  </plant>
  <plant ID=""2"">
    <root ID=""2.1""><geometry><rootnavspline>
      <point x=""850"" y=""90""/><point x=""880"" y=""400""/><point x=""860"" y=""720""/>
    </rootnavspline></geometry></root>
  </plant>
</scene></rsml>";

        /// <summary>
        /// Points every Settings folder at dir, writes the photo there and opens the annotation
        /// in a new main window.
        /// </summary>
        public static Form1 Open(string dir)
        {
            File.WriteAllLines("settings.txt", new[] { "imgsFolderPath;" + dir, "rsmlFolderPath;" + dir,
                "rsmlOutputPath;" + dir, "maskOutputPath;" + dir });
            using (Bitmap photo = new Bitmap(1200, 900))
            {
                using (Graphics g = Graphics.FromImage(photo))
                    g.Clear(Color.Tan);
                photo.Save(Path.Combine(dir, "plantA.jpg"), ImageFormat.Jpeg);
            }
            Form1 form = new Form1();
            Ui.Call(form, "LoadAnnotation", Ui.Load(Rsml));
            return form;
        }

        /// <summary>
        /// Runs the test on the opened annotation in a new working directory, which also holds
        /// every Settings folder.
        /// </summary>
        public static void WithOpenForm(Action<Form1, ImagePlant, DataGridView> test)
        {
            Ui.InTempDirectory(dir =>
            {
                using (Form1 form = Open(dir))
                    test(form, Ui.Get<ImagePlant>(form, "imgPlant"), Ui.Get<DataGridView>(form, "dgvRoots"));
            });
        }
    }
}
