// Stand-in for Resco's CommonControls alignment and item drawing (Resco.Controls.CommonControls), written for this project in plain WinForms; not Resco's code.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Resco.Controls.CommonControls
{
    /// <summary>Where items or text sit in their area. Left is left and vertically centred; Center is MiddleCenter.</summary>
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Left,
        Center
    }

    /// <summary>Lays out and draws the tabs and toolbar items, whose art may be blank: image, outline and text.</summary>
    internal static class ItemPainter
    {
        internal static StringFormat CreateFormat(Alignment alignment)
        {
            StringFormat format = new StringFormat();
            switch (alignment)
            {
                case Alignment.TopCenter:
                case Alignment.MiddleCenter:
                case Alignment.BottomCenter:
                case Alignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
                case Alignment.TopRight:
                case Alignment.MiddleRight:
                case Alignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            switch (alignment)
            {
                case Alignment.MiddleLeft:
                case Alignment.MiddleCenter:
                case Alignment.MiddleRight:
                case Alignment.Left:
                case Alignment.Center:
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case Alignment.BottomLeft:
                case Alignment.BottomCenter:
                case Alignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }
            return format;
        }

        /// <summary>Places items of the given sizes side by side, the row of them aligned in the bounds.</summary>
        internal static Rectangle[] LayOut(IList<Size> sizes, Rectangle bounds, Alignment alignment)
        {
            int total = 0;
            foreach (Size size in sizes)
            {
                total += size.Width;
            }

            Rectangle[] result = new Rectangle[sizes.Count];
            using (StringFormat format = CreateFormat(alignment))
            {
                int x = bounds.X + Offset(format.Alignment, bounds.Width - total);
                for (int i = 0; i < sizes.Count; i++)
                {
                    int y = bounds.Y + Offset(format.LineAlignment, bounds.Height - sizes[i].Height);
                    result[i] = new Rectangle(new Point(x, y), sizes[i]);
                    x += sizes[i].Width;
                }
            }
            return result;
        }

        internal static void Paint(Graphics g, Rectangle bounds, Color backColor, Image image, Color outlineColor, bool pressed, string text, Font font, Color textColor, Alignment textAlignment)
        {
            if (backColor.A != 0)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            if (pressed)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, outlineColor)))
                {
                    g.FillRectangle(brush, bounds);
                }
            }

            if (image != null && image.Width > 0 && image.Height > 0)
            {
                float scale = Math.Min(1f, Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height));
                Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                g.DrawImage(image, new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
            }

            using (Pen pen = new Pen(outlineColor, pressed ? 2 : 1))
            {
                g.DrawRectangle(pen, bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
            }

            if (!string.IsNullOrEmpty(text))
            {
                Rectangle textBounds = Rectangle.Inflate(bounds, -3, -3);
                using (StringFormat format = CreateFormat(textAlignment))
                using (SolidBrush brush = new SolidBrush(textColor))
                {
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    g.DrawString(text, font, brush, textBounds, format);
                }
            }
        }

        private static int Offset(StringAlignment alignment, int space)
        {
            return alignment == StringAlignment.Near ? 0 : alignment == StringAlignment.Center ? space / 2 : space;
        }
    }
}
