/*
 * Runs the root annotation window. An RSML document becomes an ImagePlant model plus a table with
 * one row per root. Clicks on the table or the picture then edit that model, and pcbPlant is
 * repainted. The table and the model are linked only by the plant, root and secondary IDs in each
 * row, which RootOfRow looks up. The IsClicked flags set by SelectRoot mark the plant and root
 * that picture clicks act on, and isSelectingSource and isSelectingTip turn the next two left
 * clicks on a new root into its source and tip. Saving writes RSML, and the mask is built from
 * that saved file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RootEX_GUI.Models;

namespace RootEX_GUI
{
    /// <summary>
    /// Main window: the photo with its roots drawn over it in panelImage, the root table beside it
    /// and the button row above.
    /// </summary>
    public class Form1 : Form
    {
        private Panel panelButtons;
        private Button btnOpen;
        private Button btnSave;
        private Button btnMask;
        private Button btnNewPlant;
        private Button btnNewRoot;
        private Button btnNewSecondaryRoot;
        private Button btnSettings;
        private Panel panelImage;
        private PictureBox pcbPlant;
        private DataGridView dgvRoots;

        private string imgsFolderPath;
        private string rsmlFolderPath;
        private string rsmlOutputPath;
        private string maskOutputPath;

        /// <summary>
        /// Every root point is in the pixels of backgroundImage, the photo fitted to panelImage
        /// and shown in pcbPlant.
        /// </summary>
        private ImagePlant imgPlant;
        private string fileKey;
        private Bitmap originalImage;
        private Bitmap backgroundImage;
        private float aspect;
        /// <summary>
        /// Random palette from ColorItem, handed with colorCNT to Utility.drawInfo on each paint.
        /// </summary>
        private List<Color> colors = new ColorItem().ColorList;
        private int colorCNT = 0;
        /// <summary>
        /// Set for a new root: its next left click is its source, the one after that its tip.
        /// </summary>
        private bool isSelectingSource = false;
        /// <summary>
        /// Set by the source click and cleared by the tip click that follows it.
        /// </summary>
        private bool isSelectingTip = false;

        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
            // The columns must exist before any row is added; RootOfRow and the click handler find
            // cells by the names Plant, Root, type, sID, checkBoxVisible, modifychbox and btnDel.
            GuiUtility.AddDataGridViewColumns(dgvRoots);
            // The settings form reads settings.txt from the working directory in its constructor.
            using (settingsForm sf = new settingsForm())
            {
                TakeSettings(sf);
            }
        }

        /// <summary>
        /// Copies the four folder paths; used at start-up and again only when the settings dialog
        /// ends with OK.
        /// </summary>
        private void TakeSettings(settingsForm sf)
        {
            imgsFolderPath = sf.imgsFolderPath;
            rsmlFolderPath = sf.rsmlFolderPath;
            rsmlOutputPath = sf.rsmlOutputPath;
            maskOutputPath = sf.maskOutputPath;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            LoadAnnotation(GuiUtility.OpenAndLoadRsmlFile(rsmlFolderPath));
        }

        /// <summary>
        /// Builds the photo, the model and the root table from an RSML document; the empty document
        /// of a cancelled dialog leaves everything as it was.
        /// </summary>
        private void LoadAnnotation(XmlDocument xmlDoc)
        {
            if (xmlDoc.DocumentElement == null)
                return;
            (fileKey, originalImage, backgroundImage, aspect) = GuiUtility.SetupImage(xmlDoc, imgsFolderPath);
            backgroundImage = Utility.Adjust(backgroundImage, panelImage, aspect);
            // The picture box takes the fitted bitmap's exact size, so its StretchImage mode draws
            // it 1:1 and the paint scales stay 1.
            pcbPlant.Size = backgroundImage.Size;
            pcbPlant.Image = backgroundImage;

            // A fresh model and an emptied table replace the old ones, so the rows describe only
            // this document.
            imgPlant = new ImagePlant { ImageName = fileKey };
            dgvRoots.Rows.Clear();
            foreach (XmlNode plantNode in xmlDoc.SelectNodes("//plant"))
            {
                // A missing or non-numeric plant ID throws here, after the old model and rows have
                // already been replaced.
                Plant plant = new Plant { id = int.Parse(plantNode.Attributes["ID"].Value) };
                foreach (XmlNode rootNode in plantNode.SelectNodes("root"))
                {
                    PrimaryRoot primaryRoot = GuiUtility.CreatePrimaryRootFromXml(xmlDoc, plantNode, rootNode.Attributes["ID"], originalImage, backgroundImage);
                    plant.primaryRoots.Add(primaryRoot);
                    AddRootRow(plant, primaryRoot, null);
                    // Secondary roots are the root elements nested one level inside a primary;
                    // their rows are added right after their primary's row.
                    foreach (XmlNode secondaryNode in rootNode.SelectNodes("root"))
                    {
                        SecondaryRoot secondaryRoot = GuiUtility.CreateSecondaryRootFromXml(xmlDoc, plantNode, secondaryNode.Attributes["ID"], originalImage, backgroundImage);
                        primaryRoot.SecondaryRoots.Add(secondaryRoot);
                        AddRootRow(plant, primaryRoot, secondaryRoot);
                    }
                }
                imgPlant.PlantsList.Add(plant);
            }
            pcbPlant.Invalidate();
        }

        private void AddRootRow(Plant plant, PrimaryRoot primaryRoot, SecondaryRoot secondaryRoot)
        {
            Root root = secondaryRoot ?? (Root)primaryRoot;
            // Values go in column order: visible, plant ID, primary ID, modify box, Delete button
            // text, type, and secondary ID (empty for a primary).
            dgvRoots.Rows.Add(root.IsVisible, plant.id, primaryRoot.Id, root.IsClicked, "Delete",
                secondaryRoot == null ? "primary" : "secondary", secondaryRoot == null ? "" : secondaryRoot.Id.ToString());
        }

        /// <summary>
        /// The plant, the primary root and the root of a table row: the primary itself, or its
        /// secondary named in the Secondary ID column.
        /// </summary>
        private (Plant plant, PrimaryRoot primaryRoot, Root root) RootOfRow(DataGridViewRow row)
        {
            // Find returns null when no plant or root carries the row's ID.
            Plant plant = imgPlant.PlantsList.Find(p => p.id == Convert.ToInt32(row.Cells["Plant"].Value));
            PrimaryRoot primaryRoot = plant.primaryRoots.Find(r => r.Id == Convert.ToInt32(row.Cells["Root"].Value));
            if (row.Cells["type"].Value.ToString() == "primary")
                return (plant, primaryRoot, primaryRoot);
            return (plant, primaryRoot, primaryRoot.SecondaryRoots.Find(r => r.Id == Convert.ToInt32(row.Cells["sID"].Value)));
        }

        /// <summary>
        /// Makes root the one being edited and its plant the selected one (root null selects only
        /// the plant); the Modify boxes follow.
        /// </summary>
        private void SelectRoot(Plant plant, Root root)
        {
            // Flags are compared by reference, so only the given root is marked, whether primary
            // or secondary, and a null root clears every root flag.
            foreach (Plant p in imgPlant.PlantsList)
            {
                p.IsClicked = p == plant;
                foreach (PrimaryRoot primaryRoot in p.primaryRoots)
                {
                    primaryRoot.IsClicked = primaryRoot == root;
                    foreach (SecondaryRoot secondaryRoot in primaryRoot.SecondaryRoots)
                        secondaryRoot.IsClicked = secondaryRoot == root;
                }
            }
            // The table mirrors the flags: only the row whose root is the selected one stays
            // checked.
            foreach (DataGridViewRow row in dgvRoots.Rows)
                row.Cells["modifychbox"].Value = RootOfRow(row).root == root;
            // Any pending source/tip placement ends here; StartNewRoot therefore sets
            // isSelectingSource only after calling this.
            isSelectingSource = false;
            isSelectingTip = false;
        }

        private void dgvRoots_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks come with row index -1.
            if (e.RowIndex < 0)
                return;
            // A clicked checkbox is only being edited until it is committed.
            dgvRoots.CommitEdit(DataGridViewDataErrorContexts.Commit);
            DataGridViewRow row = dgvRoots.Rows[e.RowIndex];
            (Plant plant, PrimaryRoot primaryRoot, Root root) = RootOfRow(row);
            // Other columns change nothing but still repaint.
            switch (dgvRoots.Columns[e.ColumnIndex].Name)
            {
                case "checkBoxVisible":
                    root.IsVisible = Convert.ToBoolean(row.Cells[e.ColumnIndex].Value);
                    break;
                case "modifychbox":
                    // Checking a box selects that root alone; clearing it unmarks only that root
                    // and leaves its plant selected.
                    if (Convert.ToBoolean(row.Cells[e.ColumnIndex].Value))
                        SelectRoot(plant, root);
                    else
                        root.IsClicked = false;
                    break;
                case "btnDel":
                    // A primary goes with its secondaries, so every row with the same plant and
                    // root IDs is removed, secondary rows included; the matches are copied to a
                    // list first so the row collection is not changed while being enumerated.
                    // Deleting plant 1's root 1 removes its row and its secondary's row.
                    if (root == primaryRoot)
                    {
                        plant.primaryRoots.Remove(primaryRoot);
                        foreach (DataGridViewRow r in dgvRoots.Rows.Cast<DataGridViewRow>().Where(r =>
                            Equals(r.Cells["Plant"].Value, plant.id) && Equals(r.Cells["Root"].Value, primaryRoot.Id)).ToList())
                            dgvRoots.Rows.Remove(r);
                    }
                    else
                    {
                        // A secondary takes only its own row with it.
                        primaryRoot.SecondaryRoots.Remove((SecondaryRoot)root);
                        dgvRoots.Rows.Remove(row);
                    }
                    break;
            }
            pcbPlant.Invalidate();
        }

        /// <summary>
        /// With a root being edited, a left click adds a point (or places a new root's source and
        /// tip) and a right click removes the nearest point.
        /// </summary>
        private void pcbPlant_MouseClick(object sender, MouseEventArgs e)
        {
            // Nothing happens before a document is loaded or while no plant is selected.
            Plant plant = imgPlant?.PlantsList.Find(p => p.IsClicked);
            if (plant == null)
                return;
            // A selected secondary takes precedence; otherwise the selected primary is edited.
            SecondaryRoot secondaryRoot = plant.GetClickedSecondaryRoot();
            PrimaryRoot primaryRoot = secondaryRoot != null ? plant.GetPrimaryRootByClickedSecondary() : plant.primaryRoots.Find(r => r.IsClicked);
            if (primaryRoot == null)
                return;
            Root root = secondaryRoot ?? (Root)primaryRoot;
            int secondaryRootId = secondaryRoot == null ? -1 : secondaryRoot.Id;
            // Picture-box coordinates become pixels of the fitted image, the space all root points
            // live in.
            Point imagePoint = Utility.ConvertToImageCoordinates(e.Location, pcbPlant);
            // New-root sequence: the first left click adds a point and becomes Source, then
            // isSelectingTip takes the old isSelectingSource value (true) and the source flag is
            // cleared; the second click becomes Tip, builds the spline and copies false into
            // isSelectingTip, ending the sequence.
            if (e.Button == MouseButtons.Left && (isSelectingSource || isSelectingTip))
            {
                root.RootsPoints.Add(imagePoint);
                if (isSelectingSource)
                    root.Source = imagePoint;
                else
                {
                    root.Tip = imagePoint;
                    root.SplinePoints = Utility.GenerateSpline(root.RootsPoints);
                }
                isSelectingTip = isSelectingSource;
                isSelectingSource = false;
            }
            else if (e.Button == MouseButtons.Left)
                GuiUtility.AddPoint(plant.id, primaryRoot.Id, e, imagePoint, pcbPlant, imgPlant, isSelectingSource, isSelectingTip, secondaryRootId);
            else if (e.Button == MouseButtons.Right)
                GuiUtility.RemovePoint(plant.id, primaryRoot.Id, imagePoint, imgPlant, secondaryRootId);
            pcbPlant.Invalidate();
        }

        private void btnNewPlant_Click(object sender, EventArgs e)
        {
            if (imgPlant == null)
                return;
            // The next ID is one above the highest, or 1 with no plants: IDs 1 and 2 give 3.
            Plant plant = new Plant { id = imgPlant.PlantsList.Select(p => p.id).DefaultIfEmpty(0).Max() + 1 };
            imgPlant.PlantsList.Add(plant);
            SelectRoot(plant, null);
        }

        private void btnNewRoot_Click(object sender, EventArgs e)
        {
            Plant plant = imgPlant?.PlantsList.Find(p => p.IsClicked);
            if (plant == null)
                return;
            PrimaryRoot primaryRoot = new PrimaryRoot { Id = plant.getAvailablePrimaryID() };
            plant.primaryRoots.Add(primaryRoot);
            StartNewRoot(plant, primaryRoot, null);
        }

        private void btnNewSecondaryRoot_Click(object sender, EventArgs e)
        {
            Plant plant = imgPlant?.PlantsList.Find(p => p.IsClicked);
            // Needs a selected primary; while a secondary is being edited, SelectRoot has cleared
            // its primary's flag, so nothing is added.
            PrimaryRoot primaryRoot = plant?.primaryRoots.Find(r => r.IsClicked);
            if (primaryRoot == null)
                return;
            SecondaryRoot secondaryRoot = new SecondaryRoot { Id = primaryRoot.getAvailableSecondaryID() };
            primaryRoot.SecondaryRoots.Add(secondaryRoot);
            StartNewRoot(plant, primaryRoot, secondaryRoot);
        }

        private void StartNewRoot(Plant plant, PrimaryRoot primaryRoot, SecondaryRoot secondaryRoot)
        {
            // The new root gets a table row and is selected before its source click is awaited.
            AddRootRow(plant, primaryRoot, secondaryRoot);
            SelectRoot(plant, secondaryRoot ?? (Root)primaryRoot);
            isSelectingSource = true;
        }

        private void pcbPlant_Paint(object sender, PaintEventArgs e)
        {
            if (imgPlant == null)
                return;
            // Ratios of bitmap size to box size, 1 on both axes while pcbPlant keeps the size
            // LoadAnnotation gave it.
            float scaleX = (float)pcbPlant.Image.Width / pcbPlant.Width;
            float scaleY = (float)pcbPlant.Image.Height / pcbPlant.Height;
            // drawInfo returns the model, which replaces the field.
            imgPlant = Utility.drawInfo(imgPlant, colors, colorCNT, scaleX, scaleY, e);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (imgPlant == null)
                return;
            try
            {
                SaveRsml();
            }
            catch (Exception ex)
            {
                // Save failures are shown in a message box rather than thrown.
                MessageBox.Show(ex.Message, "Save");
            }
        }

        /// <summary>
        /// Writes the annotation, in the original photo's pixels, to the RSML output folder and
        /// returns the file's path.
        /// </summary>
        private string SaveRsml()
        {
            // The output is named after the document's key, so key plantA gives plantA.rsml.
            string rsmlPath = Path.Combine(rsmlOutputPath, fileKey + ".rsml");
            RSML.SerializeToRSML(RSML.ConvertToRSMLData(imgPlant, aspect, pcbPlant, backgroundImage, originalImage), rsmlPath);
            return rsmlPath;
        }

        private void btnMask_Click(object sender, EventArgs e)
        {
            if (imgPlant == null)
                return;
            try
            {
                string maskPath = MakeMask();
                // The photo path drops _gt from the key and adds .jpg, so key img_gt gives img.jpg
                // in the images folder. A size mismatch thrown by ShowMask's constructor lands in
                // the message box below.
                new ShowMask(Path.Combine(imgsFolderPath, fileKey.Replace("_gt", "") + ".jpg"), maskPath).Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mask");
            }
        }

        /// <summary>
        /// Saves the annotation, draws its roots white on black at the original photo's size and
        /// writes that mask as PNG to the mask output folder; returns the mask's path.
        /// </summary>
        private string MakeMask()
        {
            RSMLProcessor processor = new RSMLProcessor();
            string maskPath = Path.Combine(maskOutputPath, fileKey + ".png");
            // The RSML is saved first and its points are read back from that file, so the mask
            // matches what was just written; the mask bitmap is released once it is saved.
            using (Bitmap mask = processor.CreateMask(originalImage.Width, originalImage.Height, processor.ExtractPoints(SaveRsml())))
            {
                mask.Save(maskPath, ImageFormat.Png);
            }
            return maskPath;
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            using (settingsForm sf = new settingsForm())
            {
                // Cancel leaves the current paths in place.
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    TakeSettings(sf);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the window: the button row docked at the top, the root table docked right, and
        /// the auto-scrolling image panel filling the rest with pcbPlant at its top-left; the
        /// paint, mouse and cell handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnMask = new System.Windows.Forms.Button();
            this.btnNewPlant = new System.Windows.Forms.Button();
            this.btnNewRoot = new System.Windows.Forms.Button();
            this.btnNewSecondaryRoot = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.panelImage = new System.Windows.Forms.Panel();
            this.pcbPlant = new System.Windows.Forms.PictureBox();
            this.dgvRoots = new System.Windows.Forms.DataGridView();
            this.panelButtons.SuspendLayout();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoots)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOpen);
            this.panelButtons.Controls.Add(this.btnSave);
            this.panelButtons.Controls.Add(this.btnMask);
            this.panelButtons.Controls.Add(this.btnNewPlant);
            this.panelButtons.Controls.Add(this.btnNewRoot);
            this.panelButtons.Controls.Add(this.btnNewSecondaryRoot);
            this.panelButtons.Controls.Add(this.btnSettings);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1100, 70);
            this.panelButtons.TabIndex = 0;
            // 
            // btnOpen
            // 
            this.btnOpen.BackgroundImage = global::RootEX_GUI.Properties.Resources.file;
            this.btnOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpen.Location = new System.Drawing.Point(6, 6);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 58);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackgroundImage = global::RootEX_GUI.Properties.Resources.save;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.Location = new System.Drawing.Point(87, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 58);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnMask
            // 
            this.btnMask.BackgroundImage = global::RootEX_GUI.Properties.Resources.gradient;
            this.btnMask.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMask.Location = new System.Drawing.Point(168, 6);
            this.btnMask.Name = "btnMask";
            this.btnMask.Size = new System.Drawing.Size(75, 58);
            this.btnMask.TabIndex = 2;
            this.btnMask.Text = "Mask";
            this.btnMask.UseVisualStyleBackColor = true;
            this.btnMask.Click += new System.EventHandler(this.btnMask_Click);
            // 
            // btnNewPlant
            // 
            this.btnNewPlant.BackgroundImage = global::RootEX_GUI.Properties.Resources.plant;
            this.btnNewPlant.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNewPlant.Location = new System.Drawing.Point(249, 6);
            this.btnNewPlant.Name = "btnNewPlant";
            this.btnNewPlant.Size = new System.Drawing.Size(75, 58);
            this.btnNewPlant.TabIndex = 3;
            this.btnNewPlant.Text = "New plant";
            this.btnNewPlant.UseVisualStyleBackColor = true;
            this.btnNewPlant.Click += new System.EventHandler(this.btnNewPlant_Click);
            // 
            // btnNewRoot
            // 
            this.btnNewRoot.BackgroundImage = global::RootEX_GUI.Properties.Resources.root;
            this.btnNewRoot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNewRoot.Location = new System.Drawing.Point(330, 6);
            this.btnNewRoot.Name = "btnNewRoot";
            this.btnNewRoot.Size = new System.Drawing.Size(75, 58);
            this.btnNewRoot.TabIndex = 4;
            this.btnNewRoot.Text = "New root";
            this.btnNewRoot.UseVisualStyleBackColor = true;
            this.btnNewRoot.Click += new System.EventHandler(this.btnNewRoot_Click);
            // 
            // btnNewSecondaryRoot
            // 
            this.btnNewSecondaryRoot.BackgroundImage = global::RootEX_GUI.Properties.Resources._1R;
            this.btnNewSecondaryRoot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNewSecondaryRoot.Location = new System.Drawing.Point(411, 6);
            this.btnNewSecondaryRoot.Name = "btnNewSecondaryRoot";
            this.btnNewSecondaryRoot.Size = new System.Drawing.Size(75, 58);
            this.btnNewSecondaryRoot.TabIndex = 5;
            this.btnNewSecondaryRoot.Text = "New secondary";
            this.btnNewSecondaryRoot.UseVisualStyleBackColor = true;
            this.btnNewSecondaryRoot.Click += new System.EventHandler(this.btnNewSecondaryRoot_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.BackgroundImage = global::RootEX_GUI.Properties.Resources.settings;
            this.btnSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSettings.Location = new System.Drawing.Point(1019, 6);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 58);
            this.btnSettings.TabIndex = 6;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.Controls.Add(this.pcbPlant);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 70);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(580, 570);
            this.panelImage.TabIndex = 1;
            // 
            // pcbPlant
            // 
            this.pcbPlant.Location = new System.Drawing.Point(0, 0);
            this.pcbPlant.Name = "pcbPlant";
            this.pcbPlant.Size = new System.Drawing.Size(100, 100);
            this.pcbPlant.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcbPlant.TabIndex = 0;
            this.pcbPlant.TabStop = false;
            this.pcbPlant.Paint += new System.Windows.Forms.PaintEventHandler(this.pcbPlant_Paint);
            this.pcbPlant.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pcbPlant_MouseClick);
            // 
            // dgvRoots
            // 
            this.dgvRoots.AllowUserToAddRows = false;
            this.dgvRoots.AllowUserToDeleteRows = false;
            this.dgvRoots.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRoots.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgvRoots.Location = new System.Drawing.Point(580, 70);
            this.dgvRoots.Name = "dgvRoots";
            this.dgvRoots.RowHeadersVisible = false;
            this.dgvRoots.Size = new System.Drawing.Size(520, 570);
            this.dgvRoots.TabIndex = 2;
            this.dgvRoots.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRoots_CellContentClick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 640);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.dgvRoots);
            this.Controls.Add(this.panelButtons);
            this.Name = "Form1";
            this.Text = "RootEX GUI";
            this.panelButtons.ResumeLayout(false);
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbPlant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoots)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
