/*
 * Checks that settingsForm saves its four path boxes to settings.txt in the working directory, and
 * that a new settingsForm and a new Form1 read them back. A hand-written file with only two of the
 * four entries must still fill the image folder and its box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RootEX_GUI.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedPathsAreReadBackAndPartialFileFillsItsBoxes()
        {
            Ui.InTempDirectory(dir =>
            {
                using (settingsForm sf = new settingsForm())
                {
                    string[] boxes = { "txtImgs", "txtRSML", "txtOutput", "txtmaskOutputPath" };
                    foreach (string box in boxes)
                        sf.Controls[box].Text = Path.Combine(dir, box);
                    // Calls the save handler directly, which must also set the dialog result to
                    // OK.
                    Ui.Call(sf, "btnSave_Click", sf, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, sf.DialogResult);
                }
                using (settingsForm sf = new settingsForm())
                {
                    Assert.Equal(Path.Combine(dir, "txtImgs"), sf.imgsFolderPath);
                    Assert.Equal(Path.Combine(dir, "txtmaskOutputPath"), sf.maskOutputPath);
                    Assert.Equal(Path.Combine(dir, "txtRSML"), sf.Controls["txtRSML"].Text);
                }
                // Form1 reads the same settings.txt, so its rsmlOutputPath takes txtOutput's saved
                // value.
                using (Form1 form = new Form1())
                    Assert.Equal(Path.Combine(dir, "txtOutput"), Ui.Get<string>(form, "rsmlOutputPath"));

                // Overwrites the file with only the image and RSML entries, so the reading code
                // must cope with the missing output entries.
                File.WriteAllLines("settings.txt", new[] { "imgsFolderPath;" + dir, "rsmlFolderPath;" + dir });
                using (settingsForm sf = new settingsForm())
                {
                    Assert.Equal(dir, sf.imgsFolderPath);
                    Assert.Equal(dir, sf.Controls["txtImgs"].Text);
                }
            });
        }
    }
}
