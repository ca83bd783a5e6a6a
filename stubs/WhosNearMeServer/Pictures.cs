// Stand-in for the Who's Near Me photo handler and the ad banner (not the real ones): draws the
// default profile picture and a blank banner, and scales kept photos to the size asked, as PNG.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace WhosNearMeServer
{
    public static class Pictures
    {
        public static byte[] MakeDefaultPicture()
        {
            using (Bitmap bitmap = new Bitmap(96, 96))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.Clear(Color.FromArgb(220, 220, 220));
                    using (Brush brush = new SolidBrush(Color.FromArgb(150, 150, 150)))
                    {
                        g.FillEllipse(brush, 30, 14, 36, 36);
                        g.FillEllipse(brush, 14, 56, 68, 60);
                    }
                }
                return ToPng(bitmap);
            }
        }

        public static byte[] MakeBanner()
        {
            using (Bitmap bitmap = new Bitmap(240, 40))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    using (Pen pen = new Pen(Color.FromArgb(27, 160, 188)))
                        g.DrawRectangle(pen, 0, 0, 239, 39);
                }
                return ToPng(bitmap);
            }
        }

        /// <summary>
        /// Whether the bytes are a picture System.Drawing can read.
        /// </summary>
        public static bool IsPicture(byte[] data)
        {
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(data)))
                    return image.Width > 0 && image.Height > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Scales the picture to the height asked, or to fit within width x height when a width is
        /// given, keeping its aspect.
        /// </summary>
        public static byte[] Scale(byte[] data, int width, int height)
        {
            using (Image source = Image.FromStream(new MemoryStream(data)))
            {
                double factor = (double)height / source.Height;
                if (width > 0)
                    factor = Math.Min(factor, (double)width / source.Width);

                int newWidth = Math.Max(1, (int)Math.Round(source.Width * factor));
                int newHeight = Math.Max(1, (int)Math.Round(source.Height * factor));
                using (Bitmap bitmap = new Bitmap(newWidth, newHeight))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(source, 0, 0, newWidth, newHeight);
                    }
                    return ToPng(bitmap);
                }
            }
        }

        private static byte[] ToPng(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
