// Stands in for ObjectListView's MultiImageRenderer: draws a cell's numeric value as a row of copies
// of one image, maxImages copies for maxValue, none at or below minValue.
using System;
using System.Drawing;

namespace BrightIdeasSoftware
{
    public class MultiImageRenderer
    {
        private Image image = null;
        private int maxImages = 0;
        private int minValue = 0;
        private int maxValue = 0;

        public MultiImageRenderer(Image image, int maxImages, int minValue, int maxValue)
        {
            this.image = image;
            this.maxImages = maxImages;
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        /// <summary>
        /// Draws the value into the cell bounds r. For 5 images over 0..5, a value of 3 draws 3 images;
        /// a null or non-numeric value draws none.
        /// </summary>
        internal void Render(Graphics g, Rectangle r, object value)
        {
            if (image == null || maxValue <= minValue) return;
            double v;
            if (!double.TryParse(Convert.ToString(value), out v)) return;
            v = Math.Max(minValue, Math.Min(maxValue, v));
            int count = (int)Math.Round((v - minValue) * maxImages / (maxValue - minValue));

            int h = Math.Min(image.Height, r.Height), w = image.Width * h / image.Height;
            var clip = g.Clip;
            g.SetClip(r);
            for (int i = 0; i < count; i++)
            {
                g.DrawImage(image, r.X + 2 + i * w, r.Y + (r.Height - h) / 2, w, h);
            }
            g.Clip = clip;
        }
    }
}
