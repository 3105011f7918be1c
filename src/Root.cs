/*
 * Holds the editing state for each root. Root carries the points, visibility, colour, selection
 * flag, cached spline segments and a list of child roots. PrimaryRoot adds id allocation for its
 * secondaries, and SecondaryRoot derives from PrimaryRoot, so it inherits all of these members.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RootEX_GUI
{
    public class Root
    {
        public bool IsClicked { get; set; } = false;
        public int Id { get; set; } = 0;
        public Point Tip { get; set; } = new Point(0, 0);
        public Color RootsColor { get; set; } = new Color();
        public List<Point> RootsPoints { get; set; } = new List<Point>();
        public List<SplineHierarchy> SplinePoints { get; set; } = new List<SplineHierarchy>();

        public bool IsVisible { get; set; } = true;

        public List<SecondaryRoot> SecondaryRoots { get; set; } = new List<SecondaryRoot>();

        private Point source=new Point();

        public Point Source
        {
            get { return source; }
            set { source = value; }
        }

    }
    public class SecondaryRoot : PrimaryRoot
    {
        public  SecondaryRoot()
        {
            Source = new Point();
        }
    }
    public class PrimaryRoot : Root
    {
        /// <summary>
        /// Returns the highest secondary id plus one; an empty list gives 1, and ids that were
        /// removed are not reused.
        /// </summary>
        public 
            int getAvailableSecondaryID()
        {
            int idx = 0;
            foreach(SecondaryRoot sr in SecondaryRoots)
            {
                if (sr.Id > idx) idx = sr.Id;
            }
            idx += 1;
            return idx;
        }
    }
}
