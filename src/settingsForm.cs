/*
 * Lets the user choose four folders and keeps them in settings.txt, resolved against the current
 * directory, as one key;path line per folder. The constructor builds the controls, then fills the
 * four public properties and text boxes from the file if it exists. Each browse button updates its
 * property and text box at once. Save writes all four text boxes back to the file, copies them
 * into the properties and closes the form with DialogResult.OK, and the caller then reads the
 * paths from the properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RootEX_GUI
{
    public class settingsForm : Form
    {
        private Button btnSave;
        private TextBox txtImgs;
        private Button btnImages;
        private Label label1;
        private Label label2;
        private Button btnRSML;
        private TextBox txtRSML;
        private Label label3;
        private Button btnOutput;
        private TextBox txtOutput;
        private Label lblMaskOutput;
        private Button btnMaskOutput;
        private TextBox txtmaskOutputPath;

        /// <summary>
        /// These are what callers read. A browse pick changes one at once, even if the form is then
        /// closed without Save, while a path typed into a box reaches them only through Save.
        /// </summary>
        public string imgsFolderPath { get; private set; }
        public string rsmlFolderPath { get; private set; }
        public string rsmlOutputPath { get; private set; }
        public string maskOutputPath { get; private set; }

        /// <summary>
        /// Counts the recognised lines; the text boxes are filled when at least one key was
        /// found.
        /// </summary>
        private int keysFound = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run first, because the text boxes filled from the file below
        /// are created there. Keys missing from the file keep the empty string set here.
        /// </summary>
        public settingsForm()
        {
            InitializeComponent();
            imgsFolderPath = "";
            rsmlFolderPath = "";
            rsmlOutputPath = "";
            maskOutputPath = "";
            // With no settings file, all four paths and text boxes stay empty.
            if (File.Exists("settings.txt"))
            {

                using (StreamReader sr = new StreamReader("settings.txt"))
                {
                    string txt = "";
                    // Lines that match no key are skipped, and a key that appears twice keeps the
                    // value from its last line. A key line with nothing after the ';' sets an
                    // empty path.
                    while ((txt = sr.ReadLine()) != null)
                    {
                        // Each line starts with its key, so a path holding another key's name
                        // sets only its own key.
                        if (txt.StartsWith("imgsFolderPath;"))
                        {


                            keysFound++;
                            // Only the text between the first and second ';' is kept, so a path
                            // containing ';' is cut short.
                            imgsFolderPath = txt.Split(';')[1];

                        }
                        if (txt.StartsWith("rsmlFolderPath;"))
                        {
                            keysFound++;
                            rsmlFolderPath = txt.Split(';')[1];

                        }
                        if (txt.StartsWith("rsmlOutputPath;"))
                        {
                            keysFound++;
                            rsmlOutputPath = txt.Split(';')[1];

                        }
                        if (txt.StartsWith("maskOutputPath;"))
                        {
                            keysFound++;
                            maskOutputPath = txt.Split(';')[1];

                        }

                    }
                }
            }
            // A partial file fills the boxes it names, so Save keeps those paths.
            if (File.Exists("settings.txt") && keysFound > 0)
            {

                txtImgs.Text = imgsFolderPath;
                txtRSML.Text = rsmlFolderPath;
                txtOutput.Text = rsmlOutputPath;
                txtmaskOutputPath.Text = maskOutputPath;
            }

        }

        /// <summary>
        /// Cancelling the dialog leaves both the property and the text box as they were; the other
        /// three browse handlers work the same way.
        /// </summary>
        private void btnImages_Click(System.Object sender, System.EventArgs e)
        {

            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                imgsFolderPath = folderBrowserDialog.SelectedPath;
                txtImgs.Text = imgsFolderPath;
            }
            folderBrowserDialog.Dispose();

        }

        private void btnRSML_Click(System.Object sender, System.EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                rsmlFolderPath = folderBrowserDialog.SelectedPath;
                txtRSML.Text = rsmlFolderPath;
            }
            folderBrowserDialog.Dispose();
        }

        private void btnOutput_Click(System.Object sender, System.EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                rsmlOutputPath = folderBrowserDialog.SelectedPath;
                txtOutput.Text = rsmlOutputPath;
            }
            folderBrowserDialog.Dispose();
        }

        /// <summary>
        /// Rewrites settings.txt in full, in the same key;path form the constructor reads. The text
        /// boxes are the source, so typed edits are saved too. The properties are set only after
        /// the file is written, so a write error leaves them at their earlier values and keeps the
        /// form open.
        /// </summary>
        private void btnSave_Click(System.Object sender, System.EventArgs e)
        {
            using (StreamWriter sw = new StreamWriter("settings.txt"))
            {
                sw.WriteLine("imgsFolderPath;" + txtImgs.Text);
                sw.WriteLine("rsmlFolderPath;" + txtRSML.Text);
                sw.WriteLine("rsmlOutputPath;" + txtOutput.Text);
                sw.WriteLine("maskOutputPath;" + txtmaskOutputPath.Text);

            }
            imgsFolderPath = txtImgs.Text;
            rsmlFolderPath = txtRSML.Text;
            rsmlOutputPath = txtOutput.Text;
            maskOutputPath = txtmaskOutputPath.Text;
            // This OK is what a caller of ShowDialog sees after a Save.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void settingsForm_Load(object sender, EventArgs e)
        {

        }

        private void btnMaskOutput_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                maskOutputPath = folderBrowserDialog.SelectedPath;
                txtmaskOutputPath.Text = maskOutputPath;
            }
            folderBrowserDialog.Dispose();
        }

        /// <summary>
        /// Disposes the component container if one was created, then the form and its controls
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, one row per folder with a label, a text box and a
        /// browse button, plus the save button. Each button's Click is wired to its handler here,
        /// so the handlers run only after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.txtImgs = new System.Windows.Forms.TextBox();
            this.btnImages = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRSML = new System.Windows.Forms.Button();
            this.txtRSML = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOutput = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblMaskOutput = new System.Windows.Forms.Label();
            this.btnMaskOutput = new System.Windows.Forms.Button();
            this.txtmaskOutputPath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = global::RootEX_GUI.Properties.Resources.icons8_save_button_80;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.Location = new System.Drawing.Point(148, 240);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(55, 55);
            this.btnSave.TabIndex = 0;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtImgs
            // 
            this.txtImgs.Location = new System.Drawing.Point(29, 62);
            this.txtImgs.Name = "txtImgs";
            this.txtImgs.Size = new System.Drawing.Size(252, 20);
            this.txtImgs.TabIndex = 1;
            // 
            // btnImages
            // 
            this.btnImages.Location = new System.Drawing.Point(287, 46);
            this.btnImages.Name = "btnImages";
            this.btnImages.Size = new System.Drawing.Size(40, 36);
            this.btnImages.TabIndex = 4;
            this.btnImages.Text = "...";
            this.btnImages.UseVisualStyleBackColor = true;
            this.btnImages.Click += new System.EventHandler(this.btnImages_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Images folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "RSML folder";
            // 
            // btnRSML
            // 
            this.btnRSML.Location = new System.Drawing.Point(287, 92);
            this.btnRSML.Name = "btnRSML";
            this.btnRSML.Size = new System.Drawing.Size(40, 36);
            this.btnRSML.TabIndex = 7;
            this.btnRSML.Text = "...";
            this.btnRSML.UseVisualStyleBackColor = true;
            this.btnRSML.Click += new System.EventHandler(this.btnRSML_Click);
            // 
            // txtRSML
            // 
            this.txtRSML.Location = new System.Drawing.Point(29, 108);
            this.txtRSML.Name = "txtRSML";
            this.txtRSML.Size = new System.Drawing.Size(252, 20);
            this.txtRSML.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "RSML Output Folder";
            // 
            // btnOutput
            // 
            this.btnOutput.Location = new System.Drawing.Point(287, 138);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(40, 36);
            this.btnOutput.TabIndex = 10;
            this.btnOutput.Text = "...";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(29, 154);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(252, 20);
            this.txtOutput.TabIndex = 9;
            // 
            // lblMaskOutput
            // 
            this.lblMaskOutput.AutoSize = true;
            this.lblMaskOutput.Location = new System.Drawing.Point(26, 188);
            this.lblMaskOutput.Name = "lblMaskOutput";
            this.lblMaskOutput.Size = new System.Drawing.Size(100, 13);
            this.lblMaskOutput.TabIndex = 14;
            this.lblMaskOutput.Text = "Mask Output Folder";
            // 
            // btnMaskOutput
            // 
            this.btnMaskOutput.Location = new System.Drawing.Point(287, 188);
            this.btnMaskOutput.Name = "btnMaskOutput";
            this.btnMaskOutput.Size = new System.Drawing.Size(40, 36);
            this.btnMaskOutput.TabIndex = 13;
            this.btnMaskOutput.Text = "...";
            this.btnMaskOutput.UseVisualStyleBackColor = true;
            this.btnMaskOutput.Click += new System.EventHandler(this.btnMaskOutput_Click);
            // 
            // txtmaskOutputPath
            // 
            this.txtmaskOutputPath.Location = new System.Drawing.Point(29, 204);
            this.txtmaskOutputPath.Name = "txtmaskOutputPath";
            this.txtmaskOutputPath.Size = new System.Drawing.Size(252, 20);
            this.txtmaskOutputPath.TabIndex = 12;
            // 
            // settingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 329);
            this.Controls.Add(this.lblMaskOutput);
            this.Controls.Add(this.btnMaskOutput);
            this.Controls.Add(this.txtmaskOutputPath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnRSML);
            this.Controls.Add(this.txtRSML);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnImages);
            this.Controls.Add(this.txtImgs);
            this.Controls.Add(this.btnSave);
            this.Name = "settingsForm";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.settingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
