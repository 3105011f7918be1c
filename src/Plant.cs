/*
 * Groups a plant's primary roots with its source point, colour set and selection flag, and answers
 * queries over them: the root ids in list order, the next free id, and which secondary root is
 * flagged as clicked together with the primary that owns it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace RootEX_GUI
{
    public class Plant
    {
        public List<PrimaryRoot> primaryRoots;
        public Point source { get; set; }
        public int id { get; set; }
        public ColorItem rootsColors { get; } = new ColorItem();
        public bool IsClicked { get; set; } = false;
        public Plant()
        {
            primaryRoots = new List<PrimaryRoot>();
            source = new Point(0, 0);
        }

        public List<int> getAllIds()
        {
            List<int> ids = new List<int>();
            foreach (PrimaryRoot primaryRoot in primaryRoots)
            {
                ids.Add(primaryRoot.Id);
            }
            return ids;
        }

        /// <summary>
        /// Returns the highest id plus one, so ids 1 and 4 give 5 and an empty plant gives 1; gaps
        /// left by removed ids are not reused.
        /// </summary>
        public int getAvailablePrimaryID()
        {
            int idx = 0;
            foreach (PrimaryRoot primaryRoot in primaryRoots)
            {
                if (primaryRoot.Id > idx) idx = primaryRoot.Id;
            }
            idx += 1;
            return idx;
        }

        /// <summary>
        /// Returns null when no secondary is flagged; otherwise it returns the first one found,
        /// searching primary by primary.
        /// </summary>
        public SecondaryRoot GetClickedSecondaryRoot()
        {
            return primaryRoots.SelectMany(p => p.SecondaryRoots).FirstOrDefault(s => s.IsClicked);
        }

        public PrimaryRoot GetPrimaryRootByClickedSecondary()
        {
            foreach (PrimaryRoot p in primaryRoots)
            {
                if (p.SecondaryRoots.Any(s => s.IsClicked))
                {
                    return p;
                }
            }

            return null;
        }

    }
}
