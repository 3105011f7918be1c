/*
 * Builds a palette of 200 opaque colors drawn at random, with every RGB triple different, then
 * shuffles it in place and copies it into ColorList in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RootEX_GUI
{
    public class ColorItem
    {
        public List<Color> ColorList { get; } = new List<Color>();
        private List<Color> colorListTmp;


        public ColorItem()
        {
            colorListTmp = GetRandomColorPalette();
            ShuffleColors(colorListTmp);
            foreach (var item in colorListTmp)
            {
                ColorList.Add(item);
            }

        }


        public List<Color> GetRandomColorPalette()
        {
            Random rand = new Random();
            HashSet<string> colorSet = new HashSet<string>();
            List<Color> palette = new List<Color>();

            for (int i = 0; i < 200; i++)
            {
                Color color;
                string colorStr;
                // Draws again until the "R,G,B" text key is new, so the 200 entries never repeat a
                // triple.
                do
                {
                    color = Color.FromArgb(255, rand.Next(256), rand.Next(256), rand.Next(256));
                    colorStr = $"{color.R},{color.G},{color.B}";
                }
                while (colorSet.Contains(colorStr));

                colorSet.Add(colorStr);
                palette.Add(color);
            }

            return palette;
        }
        private void ShuffleColors(List<Color> colorList)
        {
            Random rand = new Random();
            int n = colorList.Count;
            // Fisher–Yates: each position from the end swaps with a random index at or below it; a
            // list of 0 or 1 colors is left as it is.
            for (int i = n - 1; i > 0; i--)
            {
                int j = rand.Next(i + 1);
                Color temp = colorList[i];
                colorList[i] = colorList[j];
                colorList[j] = temp;
            }
        }
    }
}
