// Stand-in for Resco's ToolbarControl (Resco.Controls.CommonControls), written for this project in plain WinForms; not Resco's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.CommonControls
{
    /// <summary>Stored only: items are always as large as their CustomSize here.</summary>
    public enum ToolbarItemSizeType
    {
        ByCustomSize,
        Custom
    }

    /// <summary>A PushButton item stays drawn pressed while it is the selected one; a Momentary one only while held.</summary>
    public enum ToolbarItemBehaviorType
    {
        PushButton,
        Momentary
    }

    /// <summary>An item of a ToolbarControl, drawn with its image, outline and Name as a caption.</summary>
    public class ToolbarItem
    {
        private Image mImageDefault;
        private Image mImagePressed;
        private Size mCustomSize = new Size(50, 50);
        private ToolbarItemSizeType mItemSizeType = ToolbarItemSizeType.ByCustomSize;
        private ToolbarItemBehaviorType mToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
        private Color mBackColor = Color.Empty;
        private string mName = "";

        public Image ImageDefault
        {
            get { return mImageDefault; }
            set { mImageDefault = value; }
        }

        public Image ImagePressed
        {
            get { return mImagePressed; }
            set { mImagePressed = value; }
        }

        public Size CustomSize
        {
            get { return mCustomSize; }
            set { mCustomSize = value; }
        }

        public ToolbarItemSizeType ItemSizeType
        {
            get { return mItemSizeType; }
            set { mItemSizeType = value; }
        }

        public ToolbarItemBehaviorType ToolbarItemBehavior
        {
            get { return mToolbarItemBehavior; }
            set { mToolbarItemBehavior = value; }
        }

        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
    }

    public class ToolbarItemCollection
    {
        private readonly ToolbarControl mOwner;
        private readonly List<ToolbarItem> mItems = new List<ToolbarItem>();

        internal ToolbarItemCollection(ToolbarControl owner)
        {
            mOwner = owner;
        }

        public void Add(ToolbarItem item)
        {
            mItems.Add(item);
            mOwner.Invalidate();
        }

        internal int Count
        {
            get { return mItems.Count; }
        }

        internal ToolbarItem this[int index]
        {
            get { return mItems[index]; }
        }
    }

    /// <summary>
    /// A bar of items side by side. Every tap on an item, also a repeated one, sets SelectedIndex and
    /// raises SelectionChanged.
    /// </summary>
    public class ToolbarControl : Control
    {
        private readonly ToolbarItemCollection mItems;
        private int mSelectedIndex = -1;
        private int mPressedIndex = -1;
        private Alignment mItemsAlignment = Alignment.Center;
        private bool mStretchBackgroundImage;
        private byte mArrowsTransparency;
        private bool mEnableArrowsTransparency;

        public event EventHandler SelectionChanged;

        public ToolbarControl()
        {
            mItems = new ToolbarItemCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public ToolbarItemCollection Items
        {
            get { return mItems; }
        }

        /// <summary>The item last tapped (-1 for none); setting a new value raises SelectionChanged.</summary>
        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                if (value != mSelectedIndex)
                {
                    SelectItem(value);
                }
            }
        }

        /// <summary>Where the row of items sits in the bar.</summary>
        public Alignment ItemsAlignment
        {
            get { return mItemsAlignment; }
            set
            {
                mItemsAlignment = value;
                Invalidate();
            }
        }

        /// <summary>Stretches BackgroundImage over the bar instead of drawing it at its own size.</summary>
        public bool StretchBackgroundImage
        {
            get { return mStretchBackgroundImage; }
            set
            {
                mStretchBackgroundImage = value;
                Invalidate();
            }
        }

        /// <summary>Stored only: the bar has no scroll arrows here.</summary>
        public byte ArrowsTransparency
        {
            get { return mArrowsTransparency; }
            set { mArrowsTransparency = value; }
        }

        /// <summary>Stored only: the bar has no scroll arrows here.</summary>
        public bool EnableArrowsTransparency
        {
            get { return mEnableArrowsTransparency; }
            set { mEnableArrowsTransparency = value; }
        }

        private void SelectItem(int index)
        {
            mSelectedIndex = index;
            Invalidate();
            EventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private Rectangle[] GetItemBounds()
        {
            Size[] sizes = new Size[mItems.Count];
            for (int i = 0; i < sizes.Length; i++)
            {
                sizes[i] = mItems[i].CustomSize;
            }
            return ItemPainter.LayOut(sizes, ClientRectangle, mItemsAlignment);
        }

        private int HitTest(Point point)
        {
            Rectangle[] items = GetItemBounds();
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Contains(point))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (BackgroundImage != null)
            {
                if (mStretchBackgroundImage)
                {
                    e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
                }
                else
                {
                    e.Graphics.DrawImage(BackgroundImage, new Rectangle(Point.Empty, BackgroundImage.Size));
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle[] items = GetItemBounds();
            using (Font captionFont = new Font(Font.FontFamily, 7f))
            {
                for (int i = 0; i < items.Length; i++)
                {
                    ToolbarItem item = mItems[i];
                    bool pressed = i == mPressedIndex || (i == mSelectedIndex && item.ToolbarItemBehavior == ToolbarItemBehaviorType.PushButton);
                    Image image = pressed && item.ImagePressed != null ? item.ImagePressed : item.ImageDefault;
                    ItemPainter.Paint(e.Graphics, items[i], item.BackColor, image, ForeColor, pressed, item.Name, captionFont, ForeColor, Alignment.BottomCenter);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                mPressedIndex = HitTest(e.Location);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || mPressedIndex < 0)
            {
                return;
            }
            int index = HitTest(e.Location);
            bool tapped = index == mPressedIndex;
            mPressedIndex = -1;
            Invalidate();
            if (tapped)
            {
                SelectItem(index);
            }
        }
    }
}
