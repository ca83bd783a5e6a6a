/*
 * Draws a bitmap scaled and centered to fit the control while keeping its width-to-height ratio,
 * then fills the margins with BackColor. Setting Photo or Restrict, or resizing, invalidates the
 * control so OnPaint recomputes the target rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls
{
    public class AspectRatioPictureBox : Control {

        private Bitmap photo = null;
        /// <summary>
        /// When true, the image is only ever shrunk and never drawn larger than its own pixel size.
        /// </summary>
        private bool restrict = false;

        public Bitmap Photo {
            get {
                return photo;
            }
            set {
                photo=value;
                Invalidate();
            }
        }

        public bool Restrict {
            get {
                return restrict;
            }
            set {
                restrict=value;
                Invalidate();
            }
        }

        protected override void OnResize(EventArgs e) {
            Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Left empty so the base does not erase the background before OnPaint; OnPaint paints the
        /// margins itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        protected override void OnPaint(PaintEventArgs e) {
          if (photo != null) {
            Rectangle sourceRect = new Rectangle(0, 0, photo.Width, photo.Height);
            Rectangle destRect;
            // Image relatively narrower than the client area, so height is the limiting side.
            // Example: a 100x200 photo in a 300x300 box gives 0.5 < 1, so height is 300, width 150
            // and left 75.
            if ((float)photo.Width / (float)photo.Height < (float)ClientSize.Width / (float)ClientSize.Height) {

              // stretch to available height
              int height = ClientSize.Height;
              if (restrict)
                height = Math.Min(height, photo.Height);
              int top = (ClientSize.Height - height) / 2;

              // Multiplied and divided as integers before conversion to float, so any fraction is
              // truncated.
              float width = height * photo.Width / photo.Height;
              int left = (int)((ClientSize.Width - width) / 2);

              destRect = new Rectangle(left, top, (int)width, height);
            } else {

              // stretch to available width
              int width = ClientSize.Width;
              if (restrict)
                width = Math.Min(width, photo.Width);
              int left = (ClientSize.Width - width) / 2;

              float height = width * photo.Height / photo.Width;
              int top = (int)((ClientSize.Height - height) / 2);

              destRect = new Rectangle(left, top, width, (int)height);
            }
            e.Graphics.DrawImage(photo, destRect, sourceRect, GraphicsUnit.Pixel);

            using (Brush b = new SolidBrush(BackColor)) {
              // Paints the margin strips around the drawn image with BackColor.
              e.Graphics.FillRectangle(b, 0, 0, destRect.Left, Height);
              e.Graphics.FillRectangle(b, 0, 0, Width, destRect.Top);
              e.Graphics.FillRectangle(b, 0, destRect.Bottom, Width, Bottom - destRect.Bottom);
              e.Graphics.FillRectangle(b, destRect.Right, 0, Right - destRect.Right, Height);
            }
          }
        }
  }
}
