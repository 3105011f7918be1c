/*
 * Pairs an image name with the plants annotated on it; both start empty.
 */
using System;
using System.Collections.Generic;

namespace RootEX_GUI
{
    public class ImagePlant
    {
        public String ImageName { get; set; } = String.Empty;
        public List<Plant> PlantsList { get; set; } = new List<Plant>();
    }
}
