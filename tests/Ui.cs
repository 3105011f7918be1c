using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// Forms and the working directory are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RootEX_GUI.Tests
{
    /// <summary>
    /// Reaches the forms' private fields and handlers, as the designer-style code keeps them.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        public static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// Sets a table cell (unless value is null) and runs the table's click handler on it.
        /// </summary>
        public static void ClickCell(Form1 form, string column, int row, object value)
        {
            DataGridView dgv = Get<DataGridView>(form, "dgvRoots");
            if (value != null)
                dgv.Rows[row].Cells[column].Value = value;
            Call(form, "dgvRoots_CellContentClick", dgv, new DataGridViewCellEventArgs(dgv.Columns[column].Index, row));
        }

        /// <summary>
        /// Runs the main window's click handler on pcbPlant; the picture is shown at its own size,
        /// so the point is also in image pixels.
        /// </summary>
        public static void ClickPicture(Form1 form, MouseButtons button, Point point)
        {
            Call(form, "pcbPlant_MouseClick", Get<PictureBox>(form, "pcbPlant"), new MouseEventArgs(button, 1, point.X, point.Y, 0));
        }

        /// <summary>
        /// Runs the main window's Paint handler onto a transparent bitmap of pcbPlant's size.
        /// </summary>
        public static Bitmap Paint(Form1 form)
        {
            PictureBox pcbPlant = Get<PictureBox>(form, "pcbPlant");
            Bitmap canvas = new Bitmap(pcbPlant.Width, pcbPlant.Height);
            using (Graphics g = Graphics.FromImage(canvas))
                Call(form, "pcbPlant_Paint", pcbPlant, new PaintEventArgs(g, new Rectangle(Point.Empty, canvas.Size)));
            return canvas;
        }

        public static Point MiddleOfSpline(Root root)
        {
            var points = root.SplinePoints[0].AllPoints;
            return points[points.Count / 2];
        }

        /// <summary>
        /// The colour that Paint gives the dot drawn for this spline point.
        /// </summary>
        public static int PixelAt(Form1 form, Point point)
        {
            return Paint(form).GetPixel(point.X + 1, point.Y + 1).ToArgb();
        }

        /// <summary>
        /// Runs the test in a new empty working directory, where settings.txt is read and written.
        /// </summary>
        public static void InTempDirectory(Action<string> test)
        {
            string old = Environment.CurrentDirectory;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            try { test(dir); }
            finally
            {
                Environment.CurrentDirectory = old;
                Directory.Delete(dir, true);
            }
        }
    }
}
