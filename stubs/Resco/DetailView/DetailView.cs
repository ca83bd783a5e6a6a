// Stand-in for Resco's DetailView (Resco.Controls.DetailView), written for this project in plain WinForms; not Resco's code.
// The view lays its items out top to bottom (label column at the left, editing control to the right),
// splits them into pages at each ItemPageBreak and pages with arrows in a pager bar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls.DetailView
{
    public enum RescoPageStyle
    {
        Arrows
    }

    public enum RescoPagesLocation
    {
        Top,
        Bottom
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>A two-colour gradient painted as the view's background.</summary>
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

        internal void Fill(Graphics graphics, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            LinearGradientMode mode = mDirection == FillDirection.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, mStartColor, mEndColor, mode))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        internal ItemEventArgs(Item item)
        {
            this.item = item;
        }

        /// <summary>The item the event is about.</summary>
        public Item item { get; private set; }
    }

    /// <summary>The view's items, in display order.</summary>
    public class ItemCollection
    {
        private readonly DetailView mOwner;
        private readonly List<Item> mItems = new List<Item>();

        internal ItemCollection(DetailView owner)
        {
            mOwner = owner;
        }

        internal List<Item> List
        {
            get { return mItems; }
        }

        public void Add(Item item)
        {
            mItems.Add(item);
            mOwner.Attach(item);
        }
    }

    public class DetailView : Control
    {
        private const int TextPadding = 2;

        private readonly ItemCollection mItems;
        private GradientColor mGradientBackColor;
        private int mLabelWidth = 80;
        private int mSeparatorWidth = 2;
        private int mPagerHeight = 20;
        private RescoPageStyle mPagingStyle = RescoPageStyle.Arrows;
        private RescoPagesLocation mPagesLocation = RescoPagesLocation.Top;
        private bool mSplitArrows;
        private int mPage;
        private int mPageCount = 1;
        private Rectangle mPagerBounds;
        private Rectangle mPreviousArrow;
        private Rectangle mNextArrow;
        private Rectangle mTitleBounds;
        private Item mSelectedItem;

        public DetailView()
        {
            mItems = new ItemCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event ItemEventHandler ItemGotFocus;
        public event ItemEventHandler ItemLostFocus;
        public event ItemEventHandler ItemChanged;

        public ItemCollection Items
        {
            get { return mItems; }
        }

        public GradientColor GradientBackColor
        {
            get { return mGradientBackColor; }
            set { mGradientBackColor = value; Invalidate(); }
        }

        /// <summary>Width of the label column; an item's own LabelWidth overrides it.</summary>
        public int LabelWidth
        {
            get { return mLabelWidth; }
            set { mLabelWidth = value; RefreshItems(); }
        }

        /// <summary>Gap between the label column and the editing control.</summary>
        public int SeparatorWidth
        {
            get { return mSeparatorWidth; }
            set { mSeparatorWidth = value; RefreshItems(); }
        }

        public int PagerHeight
        {
            get { return mPagerHeight; }
            set { mPagerHeight = value; RefreshItems(); }
        }

        public RescoPageStyle PagingStyle
        {
            get { return mPagingStyle; }
            set { mPagingStyle = value; RefreshItems(); }
        }

        public RescoPagesLocation PagesLocation
        {
            get { return mPagesLocation; }
            set { mPagesLocation = value; RefreshItems(); }
        }

        /// <summary>True puts the previous arrow at the left end of the pager and the next arrow at the right end.</summary>
        public bool SplitArrows
        {
            get { return mSplitArrows; }
            set { mSplitArrows = value; RefreshItems(); }
        }

        /// <summary>Up/down key navigation on the phone; the desktop uses Tab, so it is only stored.</summary>
        public bool KeyNavigation { get; set; }

        /// <summary>Finger scrolling on the phone; only stored.</summary>
        public bool TouchScrolling { get; set; }

        /// <summary>The item whose editing control has the focus, or null.</summary>
        public Item SelectedItem
        {
            get { return mSelectedItem; }
        }

        internal void Attach(Item item)
        {
            item.Owner = this;
            if (item.Control != null)
            {
                item.Control.TabIndex = Controls.Count;
                item.Control.Enter += delegate
                {
                    mSelectedItem = item;
                    Raise(ItemGotFocus, item);
                };
                item.Control.Leave += delegate
                {
                    if (mSelectedItem == item)
                    {
                        mSelectedItem = null;
                    }
                    Raise(ItemLostFocus, item);
                };
                Controls.Add(item.Control);
            }
            RefreshItems();
        }

        internal void RaiseItemChanged(Item item)
        {
            Raise(ItemChanged, item);
        }

        private void Raise(ItemEventHandler handler, Item item)
        {
            if (handler != null)
            {
                handler(this, new ItemEventArgs(item));
            }
        }

        internal void RefreshItems()
        {
            PerformLayout();
            Invalidate();
        }

        private bool HasPager
        {
            get { return mPageCount > 1; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<Item> items = mItems.List;
            List<ItemPageBreak> breaks = new List<ItemPageBreak>();
            int lastPage = 0;
            foreach (Item item in items)
            {
                item.Page = breaks.Count;
                if (item is ItemPageBreak)
                {
                    breaks.Add((ItemPageBreak)item);
                }
                else
                {
                    lastPage = item.Page;
                }
            }
            mPageCount = Math.Max(lastPage + 1, breaks.Count);
            mPage = Math.Min(mPage, mPageCount - 1);

            int pagerHeight = HasPager ? mPagerHeight : 0;
            int top = mPagesLocation == RescoPagesLocation.Top ? pagerHeight : 0;
            mPagerBounds = new Rectangle(0, mPagesLocation == RescoPagesLocation.Top ? 0 : ClientSize.Height - pagerHeight, ClientSize.Width, pagerHeight);
            LayoutPager();

            // Items that share a line (NewLine false) are laid out together.
            List<Item> line = new List<Item>();
            int y = top;
            int page = 0;
            int labelColumn = LabelColumnWidth(0);
            foreach (Item item in items)
            {
                if (item.Page != page || item is ItemPageBreak || (item.NewLine && line.Count > 0))
                {
                    y = LayoutLine(line, y, labelColumn);
                }
                if (item.Page != page)
                {
                    page = item.Page;
                    labelColumn = LabelColumnWidth(page);
                    y = top;
                }
                if (!(item is ItemPageBreak))
                {
                    line.Add(item);
                }
            }
            LayoutLine(line, y, labelColumn);

            foreach (Item item in items)
            {
                if (item.Control != null)
                {
                    item.Control.Visible = item.Page == mPage && item.ShowsEditor;
                }
            }
        }

        /// <summary>
        /// The page's label column: LabelWidth, widened (up to half the view) so that no word of a
        /// label has to be split, as desktop fonts are wider than the phone's.
        /// </summary>
        private int LabelColumnWidth(int page)
        {
            int width = mLabelWidth;
            foreach (Item item in mItems.List)
            {
                if (item.Page == page && item.Control != null && item.LabelWidth < 0 && mLabelWidth > 0)
                {
                    foreach (string word in item.Label.Split(' '))
                    {
                        width = Math.Max(width, MeasureLabel(word, LabelFontOf(item)) + 2 * TextPadding);
                    }
                }
            }
            return Math.Min(width, Math.Max(mLabelWidth, ClientSize.Width / 2));
        }

        internal static int MeasureLabel(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font, Size.Empty, TextFormatFlags.NoPadding).Width;
        }

        private int LayoutLine(List<Item> line, int y, int labelColumn)
        {
            if (line.Count == 0)
            {
                return y;
            }
            int fixedWidth = 0;
            int flexibleCount = 0;
            foreach (Item item in line)
            {
                if (item.ItemWidth > 0)
                {
                    fixedWidth += item.ItemWidth;
                }
                else
                {
                    flexibleCount++;
                }
            }
            int flexibleWidth = flexibleCount > 0 ? Math.Max(0, (ClientSize.Width - fixedWidth) / flexibleCount) : 0;

            int[] widths = new int[line.Count];
            int[] labelWidths = new int[line.Count];
            int height = 0;
            for (int i = 0; i < line.Count; i++)
            {
                Item item = line[i];
                widths[i] = item.ItemWidth > 0 ? item.ItemWidth : flexibleWidth;
                int labelWidth = item.LabelWidth >= 0 ? item.LabelWidth : labelColumn;
                if (i > 0 && item.LabelWidth < 0)
                {
                    // Later items on a shared line keep their label only as wide as its text.
                    labelWidth = Math.Min(labelWidth, MeasureLabel(item.Label, LabelFontOf(item)) + 2 * TextPadding);
                }
                labelWidths[i] = item.Control == null ? widths[i] : Math.Min(labelWidth, widths[i]);
                height = Math.Max(height, item.MeasureHeight(LabelFontOf(item), labelWidths[i] - 2 * TextPadding, widths[i] - labelWidths[i] - mSeparatorWidth));
            }

            int x = 0;
            for (int i = 0; i < line.Count; i++)
            {
                Item item = line[i];
                item.Bounds = new Rectangle(x, y, widths[i], height);
                item.LabelBounds = new Rectangle(x, y, labelWidths[i], height);
                int valueLeft = labelWidths[i] > 0 ? x + labelWidths[i] + mSeparatorWidth : x + TextPadding;
                item.ValueBounds = new Rectangle(valueLeft, y + 1, Math.Max(0, x + widths[i] - valueLeft - 1), Math.Max(0, height - 2));
                if (item.Control != null)
                {
                    Rectangle bounds = item.ValueBounds;
                    item.Control.Bounds = bounds;
                    // Combo boxes and numeric boxes keep their own height: centre them.
                    item.Control.Top = bounds.Top + (bounds.Height - item.Control.Height) / 2;
                }
                x += widths[i];
            }
            line.Clear();
            return y + height;
        }

        private void LayoutPager()
        {
            Rectangle pager = mPagerBounds;
            int arrow = Math.Min(pager.Height + 8, pager.Width / 3);
            if (mSplitArrows)
            {
                mPreviousArrow = new Rectangle(pager.Left, pager.Top, arrow, pager.Height);
                mNextArrow = new Rectangle(pager.Right - arrow, pager.Top, arrow, pager.Height);
                mTitleBounds = Rectangle.FromLTRB(mPreviousArrow.Right, pager.Top, mNextArrow.Left, pager.Bottom);
            }
            else
            {
                mNextArrow = new Rectangle(pager.Right - arrow, pager.Top, arrow, pager.Height);
                mPreviousArrow = new Rectangle(mNextArrow.Left - arrow, pager.Top, arrow, pager.Height);
                mTitleBounds = Rectangle.FromLTRB(pager.Left + TextPadding, pager.Top, mPreviousArrow.Left, pager.Bottom);
            }
        }

        private Font LabelFontOf(Item item)
        {
            return item.LabelFont ?? Font;
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (mGradientBackColor != null)
            {
                mGradientBackColor.Fill(pevent.Graphics, ClientRectangle);
            }
            else
            {
                base.OnPaintBackground(pevent);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            foreach (Item item in mItems.List)
            {
                if (item.Page != mPage || item is ItemPageBreak)
                {
                    continue;
                }
                PaintLabel(graphics, item);
                string readOnlyText = item.ReadOnlyText;
                if (readOnlyText != null)
                {
                    Color color = item.TextForeColor.IsEmpty ? SystemColors.ControlText : item.TextForeColor;
                    TextRenderer.DrawText(graphics, readOnlyText, item.TextFont ?? Font, item.ValueBounds, color,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                }
                PaintBorder(graphics, item);
            }
            if (HasPager)
            {
                PaintPager(graphics);
            }
            base.OnPaint(e);
        }

        private void PaintLabel(Graphics graphics, Item item)
        {
            Rectangle bounds = item.LabelBounds;
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            if (!item.LabelBackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(item.LabelBackColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
            }
            if (string.IsNullOrEmpty(item.Label))
            {
                return;
            }
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPadding;
            flags |= item.LabelAlignment == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter
                : item.LabelAlignment == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            // Next to a multi-line editor the label stays at the top; otherwise it is centred.
            TextBoxBase box = item.Control as TextBoxBase;
            bool top = box != null && box.Multiline;
            flags |= top ? TextFormatFlags.Top : TextFormatFlags.VerticalCenter;
            Rectangle textBounds = Rectangle.Inflate(bounds, -TextPadding, top ? -TextPadding : 0);
            TextRenderer.DrawText(graphics, item.Label, LabelFontOf(item), textBounds, item.LabelForeColor, flags);
        }

        private void PaintBorder(Graphics graphics, Item item)
        {
            Rectangle bounds = item.Bounds;
            if (item.ItemBorder == ItemBorder.None || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            Pen pen = SystemPens.ControlDark;
            switch (item.ItemBorder)
            {
                case ItemBorder.Left:
                    graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
                    break;
                case ItemBorder.Bottom:
                    graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                    break;
                case ItemBorder.Rectangle:
                    graphics.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
                    break;
            }
        }

        private void PaintPager(Graphics graphics)
        {
            graphics.FillRectangle(SystemBrushes.ActiveCaption, mPagerBounds);
            PaintArrow(graphics, mPreviousArrow, -1, mPage > 0);
            PaintArrow(graphics, mNextArrow, 1, mPage < mPageCount - 1);
            string title = PageTitle(mPage);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            flags |= mSplitArrows ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            using (Font font = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(graphics, title, font, mTitleBounds, SystemColors.ActiveCaptionText, flags);
            }
        }

        private void PaintArrow(Graphics graphics, Rectangle bounds, int direction, bool enabled)
        {
            int size = Math.Max(3, Math.Min(bounds.Width, bounds.Height) / 3);
            Point centre = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
            Point[] points =
            {
                new Point(centre.X + direction * size / 2, centre.Y),
                new Point(centre.X - direction * size / 2, centre.Y - size),
                new Point(centre.X - direction * size / 2, centre.Y + size)
            };
            Color color = enabled ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            using (SolidBrush brush = new SolidBrush(enabled ? color : Color.FromArgb(96, color)))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.FillPolygon(brush, points);
                graphics.SmoothingMode = SmoothingMode.Default;
            }
        }

        private string PageTitle(int page)
        {
            int index = 0;
            foreach (Item item in mItems.List)
            {
                ItemPageBreak pageBreak = item as ItemPageBreak;
                if (pageBreak != null && index++ == page)
                {
                    return pageBreak.Text;
                }
            }
            return string.Empty;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return CommonControls.PhoneKeys.IsArrow(keyData) || base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!HasPager || e.Button != MouseButtons.Left)
            {
                return;
            }
            if (mPreviousArrow.Contains(e.Location) && mPage > 0)
            {
                ShowPage(mPage - 1);
            }
            else if (mNextArrow.Contains(e.Location) && mPage < mPageCount - 1)
            {
                ShowPage(mPage + 1);
            }
        }

        private void ShowPage(int page)
        {
            mPage = page;
            RefreshItems();
        }
    }
}
