/*
 * Drives the annotation window through its root table and picture clicks, then checks the model
 * and the drawn pixels. Each test runs inside Sample.WithOpenForm, whose callback receives the
 * form, its ImagePlant and the table. The asserts rely on the sample's four rows: plant 1's
 * primary 1, that primary's secondary, plant 1's primary 2, and plant 2's primary 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RootEX_GUI.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Row 1 is plant 1's secondary and row 0 its primary; once each visible box is cleared,
        /// that root's spline middle no longer shows its color.
        /// </summary>
        [Fact]
        public void VisibleHidesPrimaryAndSecondaryFromThePicture()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                PrimaryRoot primary = imgPlant.PlantsList[0].primaryRoots[0];
                SecondaryRoot secondary = primary.SecondaryRoots[0];
                Point onSecondary = Ui.MiddleOfSpline(secondary);
                Assert.Equal(Color.Green.ToArgb(), Ui.PixelAt(form, onSecondary));

                Ui.ClickCell(form, "checkBoxVisible", 1, false);
                Assert.False(secondary.IsVisible);
                Assert.NotEqual(Color.Green.ToArgb(), Ui.PixelAt(form, onSecondary));
                Ui.ClickCell(form, "checkBoxVisible", 0, false);
                Assert.NotEqual(primary.RootsColor.ToArgb(), Ui.PixelAt(form, Ui.MiddleOfSpline(primary)));
            });
        }

        /// <summary>
        /// Selecting the secondary in row 1 marks plant 1 but not its primary; selecting row 3
        /// moves everything to plant 2, leaving only the last row's modify box checked.
        /// </summary>
        [Fact]
        public void ModifySelectsOneRootAndClearsTheOtherBoxes()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                Plant plant1 = imgPlant.PlantsList[0], plant2 = imgPlant.PlantsList[1];
                Ui.ClickCell(form, "modifychbox", 1, true);
                Assert.Same(plant1.primaryRoots[0].SecondaryRoots[0], plant1.GetClickedSecondaryRoot());
                Assert.Same(plant1.primaryRoots[0], plant1.GetPrimaryRootByClickedSecondary());
                Assert.True(plant1.IsClicked);
                Assert.False(plant1.primaryRoots[0].IsClicked);

                Ui.ClickCell(form, "modifychbox", 3, true);
                Assert.True(plant2.IsClicked && plant2.primaryRoots[0].IsClicked);
                Assert.False(plant1.IsClicked);
                Assert.Null(plant1.GetClickedSecondaryRoot());
                Assert.Equal(new object[] { false, false, false, true }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["modifychbox"].Value));
            });
        }

        /// <summary>
        /// Deleting row 0 takes plant 1's primary 1 along with its secondary's row, leaving plant 1
        /// with root 2 and rows for roots 2 and 1. After a reload, deleting row 1 removes only the
        /// secondary.
        /// </summary>
        [Fact]
        public void DeleteRemovesPrimaryWithItsSecondariesOrOneSecondary()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                Ui.ClickCell(form, "btnDel", 0, null);
                Assert.Equal(new[] { 2 }, imgPlant.PlantsList[0].getAllIds());
                Assert.Equal(new object[] { 2, 1 }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Root"].Value));

                Ui.Call(form, "LoadAnnotation", Ui.Load(Sample.Rsml));
                imgPlant = Ui.Get<ImagePlant>(form, "imgPlant");
                Ui.ClickCell(form, "btnDel", 1, null);
                Assert.Empty(imgPlant.PlantsList[0].primaryRoots[0].SecondaryRoots);
                Assert.Equal(new object[] { "primary", "primary", "primary" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["type"].Value));
            });
        }

        /// <summary>
        /// Before any root is selected, the left click leaves three points. Once row 3 is selected,
        /// the same click lands at index 1, between the ends, and the right click removes that
        /// point again.
        /// </summary>
        [Fact]
        public void ClicksAddAndRemovePointsOnlyOnTheEditedRoot()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                PrimaryRoot root = imgPlant.PlantsList[1].primaryRoots[0];
                Point near = Ui.MiddleOfSpline(root) + new Size(4, 0);
                Ui.ClickPicture(form, MouseButtons.Left, near);
                Assert.Equal(3, root.RootsPoints.Count);

                Ui.ClickCell(form, "modifychbox", 3, true);
                Ui.ClickPicture(form, MouseButtons.Left, near);
                Assert.Equal(near, root.RootsPoints[1]);
                Assert.Equal(4, root.RootsPoints.Count);
                Ui.ClickPicture(form, MouseButtons.Right, near);
                Assert.DoesNotContain(near, root.RootsPoints);
                Assert.Equal(3, root.RootsPoints.Count);
            });
        }

        /// <summary>
        /// Two existing plants make the new plant's ID 3. Its first root gets ID 1, its first two
        /// clicks become source and tip with one spline point, and a third click lands between
        /// them. The secondary's two clicks become its only points, and its row is the one left
        /// checked.
        /// </summary>
        [Fact]
        public void NewPlantRootAndSecondaryTakeSourceAndTipClicks()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                Ui.Call(form, "btnNewPlant_Click", null, EventArgs.Empty);
                Plant plant = imgPlant.PlantsList.Last();
                Assert.Equal(3, plant.id);
                Assert.Equal(new[] { false, false, true }, imgPlant.PlantsList.Select(p => p.IsClicked));

                Ui.Call(form, "btnNewRoot_Click", null, EventArgs.Empty);
                PrimaryRoot primary = plant.primaryRoots.Single();
                Assert.Equal(1, primary.Id);
                Ui.ClickPicture(form, MouseButtons.Left, new Point(40, 30));
                Ui.ClickPicture(form, MouseButtons.Left, new Point(50, 250));
                Assert.Equal(new Point(40, 30), primary.Source);
                Assert.Equal(new Point(50, 250), primary.Tip);
                Assert.Single(primary.SplinePoints);
                Ui.ClickPicture(form, MouseButtons.Left, new Point(47, 140));
                Assert.Equal(new Point(47, 140), primary.RootsPoints[1]);

                Ui.Call(form, "btnNewSecondaryRoot_Click", null, EventArgs.Empty);
                SecondaryRoot secondary = primary.SecondaryRoots.Single();
                Ui.ClickPicture(form, MouseButtons.Left, new Point(47, 140));
                Ui.ClickPicture(form, MouseButtons.Left, new Point(90, 180));
                Assert.Equal(new[] { new Point(47, 140), new Point(90, 180) }, secondary.RootsPoints);
                Assert.Equal(new[] { "3,1,False,primary,", "3,1,True,secondary,1" }, dgv.Rows.Cast<DataGridViewRow>().Skip(4)
                    .Select(r => string.Join(",", new[] { "Plant", "Root", "modifychbox", "type", "sID" }.Select(c => r.Cells[c].Value))));
                // A nonzero pixel on the secondary's spline shows the new root is drawn.
                Assert.NotEqual(0, Ui.PixelAt(form, Ui.MiddleOfSpline(secondary)));
            });
        }

        /// <summary>
        /// Clicks 10 pixels past the first and last points are put at the ends, moving the plant's
        /// source and the primary's tip. The secondary starts on a primary point; a right click one
        /// pixel off that point removes it from the secondary alone, so the primary keeps its
        /// count.
        /// </summary>
        [Fact]
        public void LeftClickBeyondEndsExtendsRootsOnceAndRightClickTakesSecondaryPoint()
        {
            Sample.WithOpenForm((form, imgPlant, dgv) =>
            {
                Plant plant = imgPlant.PlantsList[0];
                PrimaryRoot primary = plant.primaryRoots[0];
                Ui.ClickCell(form, "modifychbox", 0, true);
                Point beyondSource = primary.RootsPoints.First() - new Size(0, 10);
                Point beyondTip = primary.RootsPoints.Last() + new Size(0, 10);
                Point[] points = primary.RootsPoints.ToArray();
                Ui.ClickPicture(form, MouseButtons.Left, beyondSource);
                Ui.ClickPicture(form, MouseButtons.Left, beyondTip);
                Assert.Equal(new[] { beyondSource }.Concat(points).Concat(new[] { beyondTip }), primary.RootsPoints);
                Assert.Equal(beyondSource, plant.source);
                Assert.Equal(beyondTip, primary.Tip);

                int primaryCount = primary.RootsPoints.Count;
                SecondaryRoot secondary = primary.SecondaryRoots[0];
                Point shared = secondary.RootsPoints[0];
                Assert.Contains(shared, primary.RootsPoints);
                Ui.ClickCell(form, "modifychbox", 1, true);
                Point secondaryTip = secondary.RootsPoints.Last() + new Size(6, 6);
                Ui.ClickPicture(form, MouseButtons.Left, secondaryTip);
                Assert.Equal(new[] { secondaryTip }, secondary.RootsPoints.Skip(3));
                Ui.ClickPicture(form, MouseButtons.Right, shared + new Size(1, 1));
                Assert.DoesNotContain(shared, secondary.RootsPoints);
                Assert.Equal(primaryCount, primary.RootsPoints.Count);
            });
        }
    }
}
