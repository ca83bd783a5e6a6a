// Stand-in for Resco's ImageButton (Resco.Controls.OutlookControls), written for this project in plain WinForms; not Resco's code.
// A button-like control that paints its face (colour or gradient, border, text) and raises Click.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls.OutlookControls
{
    public enum FillDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>A two-colour gradient; both colours transparent means "use the plain BackColor".</summary>
    public class GradientColor
    {
        private readonly Color mStartColor;
        private readonly Color mEndColor;
        private readonly FillDirection mDirection;

        public GradientColor(Color startColor, Color endColor, FillDirection direction)
        {
            mStartColor = startColor;
            mEndColor = endColor;
            mDirection = direction;
        }

        internal bool IsTransparent
        {
            get { return mStartColor.A == 0 && mEndColor.A == 0; }
        }

        internal void Fill(Graphics graphics, Rectangle bounds)
        {
            LinearGradientMode mode = mDirection == FillDirection.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, mStartColor, mEndColor, mode))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }
    }

    public class ImageButton : Control, ISupportInitialize
    {
        public enum ButtonType
        {
            /// <summary>A rounded, glossy face.</summary>
            VistaButton,
            /// <summary>A flat face (showing BackgroundImage when one is set).</summary>
            BackgroundImage
        }

        private string mTextDefault = string.Empty;
        private Color mForeColorPressed;
        private Color mBorderColor = SystemColors.ControlDark;
        private Color mPressedBorderColor = SystemColors.ControlDarkDark;
        private bool mBorderEnabled;
        private GradientColor mGradientColors;
        private GradientColor mGradientColorsPressed;
        private ButtonType mButtonStyle = ButtonType.VistaButton;
        private Size mVistaButtonInflate;
        private bool mPressed;
        private bool mInitializing;

        public ImageButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
        }

        public string TextDefault
        {
            get { return mTextDefault; }
            set { mTextDefault = value ?? string.Empty; Repaint(); }
        }

        /// <summary>Text colour while pressed; empty keeps ForeColor.</summary>
        public Color ForeColorPressed
        {
            get { return mForeColorPressed; }
            set { mForeColorPressed = value; Repaint(); }
        }

        public Color BorderColor
        {
            get { return mBorderColor; }
            set { mBorderColor = value; Repaint(); }
        }

        public Color PressedBorderColor
        {
            get { return mPressedBorderColor; }
            set { mPressedBorderColor = value; Repaint(); }
        }

        public bool BorderEnabled
        {
            get { return mBorderEnabled; }
            set { mBorderEnabled = value; Repaint(); }
        }

        public GradientColor GradientColors
        {
            get { return mGradientColors; }
            set { mGradientColors = value; Repaint(); }
        }

        public GradientColor GradientColorsPressed
        {
            get { return mGradientColorsPressed; }
            set { mGradientColorsPressed = value; Repaint(); }
        }

        public ButtonType ButtonStyle
        {
            get { return mButtonStyle; }
            set { mButtonStyle = value; Repaint(); }
        }

        /// <summary>How much the face is grown (negative: shrunk) inside the control's bounds.</summary>
        public Size VistaButtonInflate
        {
            get { return mVistaButtonInflate; }
            set { mVistaButtonInflate = value; Repaint(); }
        }

        public void BeginInit()
        {
            mInitializing = true;
        }

        public void EndInit()
        {
            mInitializing = false;
            Invalidate();
        }

        private void Repaint()
        {
            if (!mInitializing)
            {
                Invalidate();
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return CommonControls.PhoneKeys.IsArrow(keyData) || base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                SetPressed(true);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                SetPressed(ClientRectangle.Contains(e.Location));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetPressed(false);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            SetPressed(false);
            Invalidate();
        }

        private void SetPressed(bool pressed)
        {
            if (mPressed != pressed)
            {
                mPressed = pressed;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Around the face (see VistaButtonInflate) the parent shows through.
            using (SolidBrush brush = new SolidBrush(Parent != null ? Parent.BackColor : SystemColors.Control))
            {
                pevent.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle face = Rectangle.Inflate(ClientRectangle, mVistaButtonInflate.Width, mVistaButtonInflate.Height);
            face.Width -= 1;
            face.Height -= 1;
            if (face.Width <= 0 || face.Height <= 0)
            {
                return;
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = FacePath(face))
            {
                graphics.SetClip(path);
                PaintFace(graphics, face);
                graphics.ResetClip();
                if (mBorderEnabled)
                {
                    using (Pen pen = new Pen(mPressed ? mPressedBorderColor : mBorderColor))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
            }
            graphics.SmoothingMode = SmoothingMode.Default;

            Color textColor = mPressed && !mForeColorPressed.IsEmpty ? mForeColorPressed : ForeColor;
            if (!Enabled)
            {
                // Greyed: the text fades halfway into the face colour.
                textColor = Color.FromArgb((textColor.R + BackColor.R) / 2, (textColor.G + BackColor.G) / 2, (textColor.B + BackColor.B) / 2);
            }
            Rectangle textBounds = face;
            if (mPressed)
            {
                textBounds.Offset(1, 1);
            }
            TextRenderer.DrawText(graphics, mTextDefault, Font, textBounds, textColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            base.OnPaint(e);
        }

        private void PaintFace(Graphics graphics, Rectangle face)
        {
            GradientColor gradient = mPressed ? mGradientColorsPressed : mGradientColors;
            if (gradient != null && !gradient.IsTransparent)
            {
                gradient.Fill(graphics, face);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(mPressed ? ControlPaint.Dark(BackColor, 0.1f) : BackColor))
                {
                    graphics.FillRectangle(brush, face);
                }
            }
            if (mButtonStyle == ButtonType.BackgroundImage && BackgroundImage != null)
            {
                graphics.DrawImage(BackgroundImage, face);
            }
            if (mButtonStyle == ButtonType.VistaButton)
            {
                // The Vista gloss: a light upper half.
                Rectangle gloss = new Rectangle(face.X, face.Y, face.Width, face.Height / 2);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(mPressed ? 30 : 70, Color.White)))
                {
                    graphics.FillRectangle(brush, gloss);
                }
            }
            if (!Enabled)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(110, SystemColors.Control)))
                {
                    graphics.FillRectangle(brush, face);
                }
            }
        }

        private GraphicsPath FacePath(Rectangle face)
        {
            GraphicsPath path = new GraphicsPath();
            int radius = mButtonStyle == ButtonType.VistaButton ? Math.Min(6, Math.Min(face.Width, face.Height) / 2) : 0;
            if (radius <= 1)
            {
                path.AddRectangle(face);
                return path;
            }
            int d = 2 * radius;
            path.AddArc(face.Left, face.Top, d, d, 180, 90);
            path.AddArc(face.Right - d, face.Top, d, d, 270, 90);
            path.AddArc(face.Right - d, face.Bottom - d, d, d, 0, 90);
            path.AddArc(face.Left, face.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
