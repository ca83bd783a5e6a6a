// Stand-in for Resco's AdvancedList row and cell templates (Resco.Controls.AdvancedList), written for this project in plain WinForms; not Resco's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    /// <summary>Where a cell puts its text or image inside its bounds. Left is left and vertically centred.</summary>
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
        Left
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// A background gradient: two colours across the whole row, or four colours as two halves (first to
    /// second, then third to fourth). All colours transparent paints nothing.
    /// </summary>
    public class GradientColor
    {
        private readonly Color[] mColors;
        private readonly FillDirection mDirection;

        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            mColors = new Color[] { startColor, endColor };
            mDirection = fillDirection;
        }

        public GradientColor(Color startColor1, Color endColor1, Color startColor2, Color endColor2, FillDirection fillDirection)
        {
            mColors = new Color[] { startColor1, endColor1, startColor2, endColor2 };
            mDirection = fillDirection;
        }

        internal void Paint(Graphics g, Rectangle bounds)
        {
            if (Array.TrueForAll(mColors, c => c.A == 0) || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            bool horizontal = mDirection == FillDirection.Horizontal;
            int parts = mColors.Length / 2;
            int length = horizontal ? bounds.Width : bounds.Height;
            for (int i = 0; i < parts; i++)
            {
                int from = length * i / parts;
                int to = length * (i + 1) / parts;
                Rectangle part = horizontal
                    ? new Rectangle(bounds.X + from, bounds.Y, to - from, bounds.Height)
                    : new Rectangle(bounds.X, bounds.Y + from, bounds.Width, to - from);
                if (part.Width <= 0 || part.Height <= 0)
                {
                    continue;
                }

                // The brush rectangle is one pixel larger so GDI+ does not wrap the first colour onto the last line.
                Rectangle brushRect = horizontal ? new Rectangle(part.X - 1, part.Y, part.Width + 2, part.Height) : new Rectangle(part.X, part.Y - 1, part.Width, part.Height + 2);
                using (LinearGradientBrush brush = new LinearGradientBrush(brushRect, mColors[2 * i], mColors[2 * i + 1], horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, part);
                }
            }
        }
    }

    /// <summary>Where a cell's data comes from: a column of the bound row, or a constant.</summary>
    public class CellSource
    {
        private int mColumnIndex = -1;
        private string mConstantData;

        public int ColumnIndex
        {
            get { return mColumnIndex; }
            set { mColumnIndex = value; }
        }

        public string ConstantData
        {
            get { return mConstantData; }
            set { mConstantData = value; }
        }
    }

    /// <summary>The look of one kind of row: its cells, height (-1: fitted to the cells) and colours.</summary>
    public class RowTemplate
    {
        private readonly CellCollection mCellTemplates = new CellCollection();
        private int mHeight = -1;
        private Color mBackColor = Color.Empty;
        private Color mForeColor = Color.Empty;
        private GradientColor mGradientBackColor;
        private string mName = "";

        public CellCollection CellTemplates
        {
            get { return mCellTemplates; }
        }

        public Cell this[int index]
        {
            get { return mCellTemplates.mCells[index]; }
            set { mCellTemplates.mCells[index] = value; }
        }

        public int Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        /// <summary>The default text colour of the cells that set none.</summary>
        public Color ForeColor
        {
            get { return mForeColor; }
            set { mForeColor = value; }
        }

        public GradientColor GradientBackColor
        {
            get { return mGradientBackColor; }
            set { mGradientBackColor = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        internal int GetHeight(Row row, int rowWidth, Font font)
        {
            if (mHeight >= 0)
            {
                return mHeight;
            }

            // Fitted: down to the lowest cell, plus the same margin as above the highest one.
            int top = int.MaxValue;
            int bottom = 0;
            foreach (Cell cell in mCellTemplates.mCells)
            {
                Rectangle bounds = cell.GetBounds(row, rowWidth, font);
                top = Math.Min(top, bounds.Top);
                bottom = Math.Max(bottom, bounds.Bottom);
            }
            return bottom == 0 ? 0 : bottom + Math.Max(0, top);
        }

        internal void Paint(Graphics g, Rectangle bounds, Row row, AdvancedList list, bool active, Cell pressedCell)
        {
            if (mBackColor.A != 0)
            {
                using (SolidBrush brush = new SolidBrush(mBackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            if (mGradientBackColor != null)
            {
                mGradientBackColor.Paint(g, bounds);
            }

            Color foreColor = mForeColor.IsEmpty ? list.ForeColor : mForeColor;
            foreach (Cell cell in mCellTemplates.mCells)
            {
                Rectangle cellBounds = cell.GetBounds(row, bounds.Width, list.Font);
                cellBounds.Offset(bounds.Location);
                cell.Paint(g, cellBounds, row, cell.ForeColor.IsEmpty ? foreColor : cell.ForeColor, list.Font, active, cell == pressedCell);
            }
        }

        /// <summary>The topmost button or selectable cell under the point (relative to the row), or null.</summary>
        internal Cell HitTest(Point point, Row row, int rowWidth, Font font)
        {
            for (int i = mCellTemplates.mCells.Count - 1; i >= 0; i--)
            {
                Cell cell = mCellTemplates.mCells[i];
                if ((cell is ButtonCell || cell.Selectable) && cell.GetBounds(row, rowWidth, font).Contains(point))
                {
                    return cell;
                }
            }
            return null;
        }
    }

    public class CellCollection
    {
        internal readonly List<Cell> mCells = new List<Cell>();

        public void Add(Cell cell)
        {
            mCells.Add(cell);
        }
    }

    /// <summary>One cell of a row template. A width of -1 reaches the row's right edge.</summary>
    public abstract class Cell
    {
        // The list width the designers laid the cells out for; right-anchored cells keep their distance to that edge.
        private const int DesignedRowWidth = 240;

        private string mName = "";
        private Point mLocation;
        private Size mSize = new Size(-1, 16);
        private AnchorStyles mAnchor = AnchorStyles.Top | AnchorStyles.Left;
        private CellSource mCellSource = new CellSource();
        private Alignment mAlignment = Alignment.TopLeft;
        private bool mSelectable;
        private Color mForeColor = Color.Empty;
        private Color mBackColor = Color.Empty;

        internal Cell()
        {
        }

        internal Cell(Cell source)
        {
            mName = source.mName;
            mLocation = source.mLocation;
            mSize = source.mSize;
            mAnchor = source.mAnchor;
            mCellSource.ColumnIndex = source.mCellSource.ColumnIndex;
            mCellSource.ConstantData = source.mCellSource.ConstantData;
            mAlignment = source.mAlignment;
            mSelectable = source.mSelectable;
            mForeColor = source.mForeColor;
            mBackColor = source.mBackColor;
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public Point Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public Size Size
        {
            get { return mSize; }
            set { mSize = value; }
        }

        public AnchorStyles Anchor
        {
            get { return mAnchor; }
            set { mAnchor = value; }
        }

        public CellSource CellSource
        {
            get { return mCellSource; }
        }

        public Alignment Alignment
        {
            get { return mAlignment; }
            set { mAlignment = value; }
        }

        /// <summary>A tap on a selectable cell raises the list's CellClick.</summary>
        public bool Selectable
        {
            get { return mSelectable; }
            set { mSelectable = value; }
        }

        public Color ForeColor
        {
            get { return mForeColor; }
            set { mForeColor = value; }
        }

        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        /// <summary>The cell's place inside a row of the given width.</summary>
        internal Rectangle GetBounds(Row row, int rowWidth, Font font)
        {
            int x = mLocation.X;
            int width = mSize.Width;
            if (width < 0)
            {
                width = rowWidth - x;
            }
            else if ((mAnchor & AnchorStyles.Right) != 0)
            {
                int grow = rowWidth - DesignedRowWidth;
                if ((mAnchor & AnchorStyles.Left) != 0)
                {
                    width += grow;
                }
                else
                {
                    x += grow;
                }
            }
            width = Math.Max(0, width);
            return new Rectangle(x, mLocation.Y, width, GetHeight(row, width, font));
        }

        internal virtual int GetHeight(Row row, int width, Font font)
        {
            return mSize.Height;
        }

        /// <summary>The constant data if any, else the value of the source column (null for none or DBNull).</summary>
        internal object GetData(Row row)
        {
            if (mCellSource.ConstantData != null)
            {
                return mCellSource.ConstantData;
            }
            return mCellSource.ColumnIndex >= 0 ? row.GetValue(mCellSource.ColumnIndex) : null;
        }

        internal void PaintBackground(Graphics g, Rectangle bounds, Color color)
        {
            if (color.A != 0)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
        }

        internal abstract void Paint(Graphics g, Rectangle bounds, Row row, Color foreColor, Font font, bool active, bool pressed);

        internal static StringFormat CreateFormat(Alignment alignment)
        {
            StringFormat format = new StringFormat();
            switch (alignment)
            {
                case Alignment.TopCenter:
                case Alignment.MiddleCenter:
                case Alignment.BottomCenter:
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
    }

    /// <summary>Shows its data as text, through FormatString when one is set.</summary>
    public class TextCell : Cell
    {
        // Measures wrapped text for AutoHeight; only used on the UI thread.
        private static readonly Graphics mMeasureGraphics = Graphics.FromImage(new Bitmap(1, 1));

        private string mFormatString;
        private Font mTextFont;
        private bool mAutoHeight;
        private Color mSelectedBackColor = Color.Empty;
        private Color mSelectedForeColor = Color.Empty;

        public string FormatString
        {
            get { return mFormatString; }
            set { mFormatString = value; }
        }

        public Font TextFont
        {
            get { return mTextFont; }
            set { mTextFont = value; }
        }

        /// <summary>Wraps the text and grows the cell to fit it.</summary>
        public bool AutoHeight
        {
            get { return mAutoHeight; }
            set { mAutoHeight = value; }
        }

        /// <summary>The background while the row is the active one.</summary>
        public Color SelectedBackColor
        {
            get { return mSelectedBackColor; }
            set { mSelectedBackColor = value; }
        }

        /// <summary>The text colour while the row is the active one.</summary>
        public Color SelectedForeColor
        {
            get { return mSelectedForeColor; }
            set { mSelectedForeColor = value; }
        }

        private string GetText(Row row)
        {
            object data = GetData(row);
            if (string.IsNullOrEmpty(mFormatString))
            {
                return Convert.ToString(data);
            }
            return string.Format(mFormatString, data);
        }

        internal override int GetHeight(Row row, int width, Font font)
        {
            if (!mAutoHeight)
            {
                return Size.Height;
            }
            SizeF measured = mMeasureGraphics.MeasureString(GetText(row), mTextFont ?? font, Math.Max(1, width));
            return Math.Max(Size.Height, (int)Math.Ceiling(measured.Height));
        }

        internal override void Paint(Graphics g, Rectangle bounds, Row row, Color foreColor, Font font, bool active, bool pressed)
        {
            PaintBackground(g, bounds, active && !mSelectedBackColor.IsEmpty ? mSelectedBackColor : BackColor);
            using (StringFormat format = CreateFormat(Alignment))
            using (SolidBrush brush = new SolidBrush(active && !mSelectedForeColor.IsEmpty ? mSelectedForeColor : foreColor))
            {
                if (!mAutoHeight)
                {
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                }
                if (format.Alignment == StringAlignment.Far)
                {
                    // Right-aligned text keeps off the edge, where the last glyph would be cut.
                    bounds.Width -= 2;
                }
                g.DrawString(GetText(row), mTextFont ?? font, brush, bounds, format);
            }
        }
    }

    /// <summary>
    /// Shows the image GetImage makes from its data, and its outline, since the app's art may be blank.
    /// </summary>
    public class ImageCell : Cell
    {
        private bool mAutoResize;
        private Row mCurrentRow;

        public ImageCell()
        {
        }

        public ImageCell(ImageCell cell)
            : base(cell)
        {
            mAutoResize = cell.mAutoResize;
        }

        /// <summary>Scales the image to fit the cell, keeping its proportions.</summary>
        public bool AutoResize
        {
            get { return mAutoResize; }
            set { mAutoResize = value; }
        }

        /// <summary>The row being drawn while GetImage runs.</summary>
        protected Row CurrentRow
        {
            get { return mCurrentRow; }
        }

        protected virtual Image GetImage(object data)
        {
            return data as Image;
        }

        internal override void Paint(Graphics g, Rectangle bounds, Row row, Color foreColor, Font font, bool active, bool pressed)
        {
            PaintBackground(g, bounds, BackColor);
            mCurrentRow = row;
            Image image = GetImage(GetData(row));
            mCurrentRow = null;

            if (image != null)
            {
                Size size = image.Size;
                if (mAutoResize && size.Width > 0 && size.Height > 0)
                {
                    float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
                    size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                }
                using (StringFormat format = CreateFormat(Alignment))
                {
                    int x = bounds.X + Offset(format.Alignment, bounds.Width - size.Width);
                    int y = bounds.Y + Offset(format.LineAlignment, bounds.Height - size.Height);
                    Region clip = g.Clip;
                    g.SetClip(bounds, CombineMode.Intersect);
                    g.DrawImage(image, new Rectangle(x, y, size.Width, size.Height));
                    g.Clip = clip;
                }
            }

            using (Pen pen = new Pen(foreColor))
            {
                g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }

        private static int Offset(StringAlignment alignment, int space)
        {
            return alignment == StringAlignment.Near ? 0 : alignment == StringAlignment.Center ? space / 2 : space;
        }
    }

    /// <summary>A button inside a row; a tap on it raises the list's ButtonClick.</summary>
    public class ButtonCell : Cell
    {
        public enum ButtonType
        {
            BackgroundImage
        }

        private string mText = "";
        private ButtonType mButtonStyle = ButtonType.BackgroundImage;
        private Color mBorderColor = Color.Empty;
        private Color mPressedBackColor = Color.Empty;
        private Color mPressedBorderColor = Color.Empty;
        private Color mPressedForeColor = Color.Empty;

        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public ButtonType ButtonStyle
        {
            get { return mButtonStyle; }
            set { mButtonStyle = value; }
        }

        public Color BorderColor
        {
            get { return mBorderColor; }
            set { mBorderColor = value; }
        }

        public Color PressedBackColor
        {
            get { return mPressedBackColor; }
            set { mPressedBackColor = value; }
        }

        public Color PressedBorderColor
        {
            get { return mPressedBorderColor; }
            set { mPressedBorderColor = value; }
        }

        public Color PressedForeColor
        {
            get { return mPressedForeColor; }
            set { mPressedForeColor = value; }
        }

        internal override void Paint(Graphics g, Rectangle bounds, Row row, Color foreColor, Font font, bool active, bool pressed)
        {
            Color back = pressed && !mPressedBackColor.IsEmpty ? mPressedBackColor : BackColor;
            Color border = pressed && !mPressedBorderColor.IsEmpty ? mPressedBorderColor : mBorderColor;
            Color fore = pressed && !mPressedForeColor.IsEmpty ? mPressedForeColor : foreColor;
            PaintBackground(g, bounds, back);
            using (Pen pen = new Pen(border.IsEmpty ? fore : border))
            {
                g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            using (StringFormat format = CreateFormat(Alignment.MiddleCenter))
            using (SolidBrush brush = new SolidBrush(fore))
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(mText, font, brush, bounds, format);
            }
        }
    }
}
