// Stand-in for Resco's TabControl (Resco.Controls.CommonControls), written for this project in plain WinForms; not Resco's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.CommonControls
{
    public enum TabsDockType
    {
        Top,
        Bottom
    }

    /// <summary>The tab of a page: its image, outline and Text are drawn in the tab strip.</summary>
    public class TabItem
    {
        private readonly TabPage mPage;
        private string mText = "";
        private Color mForeColor = Color.Empty;
        private Font mFont;
        private Image mImageDefault;
        private Image mImagePressed;
        private Size mCustomSize = new Size(50, 50);
        private Color mFocusedColor = Color.Transparent;
        private Alignment mTextAlignment = Alignment.MiddleCenter;
        private string mName = "";

        internal TabItem(TabPage page)
        {
            mPage = page;
        }

        public string Text
        {
            get { return mText; }
            set
            {
                mText = value;
                Changed();
            }
        }

        public Color ForeColor
        {
            get { return mForeColor; }
            set
            {
                mForeColor = value;
                Changed();
            }
        }

        public Font Font
        {
            get { return mFont; }
            set
            {
                mFont = value;
                Changed();
            }
        }

        public Image ImageDefault
        {
            get { return mImageDefault; }
            set
            {
                mImageDefault = value;
                Changed();
            }
        }

        /// <summary>Drawn instead of ImageDefault while the tab is the selected one.</summary>
        public Image ImagePressed
        {
            get { return mImagePressed; }
            set
            {
                mImagePressed = value;
                Changed();
            }
        }

        /// <summary>The tab's size in the strip.</summary>
        public Size CustomSize
        {
            get { return mCustomSize; }
            set
            {
                mCustomSize = value;
                Changed();
            }
        }

        /// <summary>The background of the selected tab.</summary>
        public Color FocusedColor
        {
            get { return mFocusedColor; }
            set
            {
                mFocusedColor = value;
                Changed();
            }
        }

        public Alignment TextAlignment
        {
            get { return mTextAlignment; }
            set
            {
                mTextAlignment = value;
                Changed();
            }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        private void Changed()
        {
            if (mPage.Parent != null)
            {
                mPage.Parent.Invalidate();
            }
        }
    }

    /// <summary>A page of a TabControl: a panel with a TabItem.</summary>
    public class TabPage : Panel
    {
        private readonly TabItem mTabItem;

        public TabPage()
        {
            mTabItem = new TabItem(this);
        }

        public TabItem TabItem
        {
            get { return mTabItem; }
        }
    }

    public class TabPageCollection
    {
        private readonly TabControl mOwner;
        private readonly List<TabPage> mPages = new List<TabPage>();

        internal TabPageCollection(TabControl owner)
        {
            mOwner = owner;
        }

        public int Count
        {
            get { return mPages.Count; }
        }

        public void Add(TabPage page)
        {
            mPages.Add(page);
            mOwner.AddPage(page);
        }

        internal TabPage this[int index]
        {
            get { return mPages[index]; }
        }
    }

    /// <summary>
    /// Pages with a strip of tabs along the top or bottom (DockType); a click on a tab shows its page.
    /// </summary>
    public class TabControl : Control
    {
        private readonly TabPageCollection mTabPages;
        private int mSelectedIndex = -1;
        private TabsDockType mDockType = TabsDockType.Top;
        private Alignment mItemsAlignment = Alignment.Left;
        private Size mToolbarSize = new Size(240, 50);
        private bool mEnableArrowsTransparency;
        private bool mEnableTouchScrolling;

        public event EventHandler SelectedIndexChanged;

        public TabControl()
        {
            mTabPages = new TabPageCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public TabPageCollection TabPages
        {
            get { return mTabPages; }
        }

        /// <summary>The page shown; setting it shows that page and raises SelectedIndexChanged.</summary>
        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                if (value < -1 || value >= mTabPages.Count)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                if (value == mSelectedIndex)
                {
                    return;
                }
                mSelectedIndex = value;
                for (int i = 0; i < mTabPages.Count; i++)
                {
                    mTabPages[i].Visible = i == value;
                }
                Invalidate();
                EventHandler handler = SelectedIndexChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public TabsDockType DockType
        {
            get { return mDockType; }
            set
            {
                mDockType = value;
                LayOutPages();
                Invalidate();
            }
        }

        /// <summary>Where the row of tabs sits in the strip.</summary>
        public Alignment ItemsAlignment
        {
            get { return mItemsAlignment; }
            set
            {
                mItemsAlignment = value;
                Invalidate();
            }
        }

        /// <summary>The size of the tab strip; it spans the control's width and is this high.</summary>
        public Size ToolbarSize
        {
            get { return mToolbarSize; }
            set
            {
                mToolbarSize = value;
                LayOutPages();
                Invalidate();
            }
        }

        /// <summary>Stored only: the strip has no scroll arrows here.</summary>
        public bool EnableArrowsTransparency
        {
            get { return mEnableArrowsTransparency; }
            set { mEnableArrowsTransparency = value; }
        }

        /// <summary>Stored only: the strip does not scroll here.</summary>
        public bool EnableTouchScrolling
        {
            get { return mEnableTouchScrolling; }
            set { mEnableTouchScrolling = value; }
        }

        private Rectangle StripBounds
        {
            get
            {
                int height = Math.Min(mToolbarSize.Height, ClientSize.Height);
                int top = mDockType == TabsDockType.Bottom ? ClientSize.Height - height : 0;
                return new Rectangle(0, top, ClientSize.Width, height);
            }
        }

        internal void AddPage(TabPage page)
        {
            page.Visible = false;
            Controls.Add(page);
            LayOutPages();
            if (mSelectedIndex < 0)
            {
                SelectedIndex = 0;
            }
            Invalidate();
        }

        private void LayOutPages()
        {
            Rectangle strip = StripBounds;
            Rectangle bounds = new Rectangle(0, mDockType == TabsDockType.Bottom ? 0 : strip.Height, ClientSize.Width, ClientSize.Height - strip.Height);
            for (int i = 0; i < mTabPages.Count; i++)
            {
                if (mTabPages[i].Bounds != bounds)
                {
                    mTabPages[i].Bounds = bounds;
                }
            }
        }

        private Rectangle[] GetTabBounds()
        {
            Size[] sizes = new Size[mTabPages.Count];
            for (int i = 0; i < sizes.Length; i++)
            {
                sizes[i] = mTabPages[i].TabItem.CustomSize;
            }
            return ItemPainter.LayOut(sizes, StripBounds, mItemsAlignment);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayOutPages();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            LayOutPages();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (BackgroundImage != null)
            {
                e.Graphics.DrawImage(BackgroundImage, StripBounds);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle[] tabs = GetTabBounds();
            for (int i = 0; i < tabs.Length; i++)
            {
                TabItem item = mTabPages[i].TabItem;
                bool selected = i == mSelectedIndex;
                Image image = selected && item.ImagePressed != null ? item.ImagePressed : item.ImageDefault;
                ItemPainter.Paint(e.Graphics, tabs[i], selected ? item.FocusedColor : Color.Empty, image, ForeColor, selected,
                    item.Text, item.Font ?? Font, item.ForeColor.IsEmpty ? ForeColor : item.ForeColor, item.TextAlignment);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return PhoneKeys.IsArrow(keyData) || base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Rectangle[] tabs = GetTabBounds();
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i].Contains(e.Location))
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
