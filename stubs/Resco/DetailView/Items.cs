// Stand-in for Resco's DetailView items (Resco.Controls.DetailView), written for this project in plain WinForms; not Resco's code.
// Each editing item hosts an ordinary WinForms control (TextBox, ComboBox, NumericUpDown, CheckBox)
// that the DetailView places to the right of the item's label.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.DetailView
{
    public enum RescoItemStyle
    {
        /// <summary>An editable item (the default).</summary>
        Flat,
        /// <summary>Read-only: a text item shows its Text as plain text.</summary>
        Label
    }

    public enum ItemBorder
    {
        None,
        Left,
        Bottom,
        Rectangle
    }

    public enum RescoComboBoxStyle
    {
        DropDownList,
        OnlySelect
    }

    /// <summary>A row with a label; the base of the editing items. A plain Item is a heading or spacer.</summary>
    public class Item
    {
        private readonly Control mControl;
        private string mLabel = string.Empty;
        private bool mEnabled = true;
        private int mHeight = -1;
        private int mLabelHeight = 16;
        private int mLabelWidth = -1;
        private int mItemWidth;
        private bool mNewLine = true;
        private bool mAutoHeight;
        private RescoItemStyle mStyle;
        private HorizontalAlignment mLabelAlignment;
        private Color mLabelBackColor;
        private Font mLabelFont;
        private Color mLabelForeColor = SystemColors.ControlText;
        private ItemBorder mItemBorder;
        private Color mTextBackColor;
        private Font mTextFont;
        private Color mTextForeColor;
        private bool mSettingValue;

        public Item()
        {
        }

        internal Item(Control control)
        {
            mControl = control;
            ApplyStyle();
        }

        internal DetailView Owner { get; set; }
        internal int Page { get; set; }
        internal Rectangle Bounds { get; set; }
        internal Rectangle LabelBounds { get; set; }
        internal Rectangle ValueBounds { get; set; }

        /// <summary>The editing control the item hosts; null for plain items.</summary>
        public Control Control
        {
            get { return mControl; }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Label
        {
            get { return mLabel; }
            set { mLabel = value ?? string.Empty; Changed(); }
        }

        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; ApplyStyle(); }
        }

        /// <summary>Row height: 0 = only the label row (LabelHeight), -1 = automatic.</summary>
        public int Height
        {
            get { return mHeight; }
            set { mHeight = value; Changed(); }
        }

        public int LabelHeight
        {
            get { return mLabelHeight; }
            set { mLabelHeight = value; Changed(); }
        }

        /// <summary>Width of this item's label column; -1 uses the view's LabelWidth, 0 = no label column.</summary>
        public int LabelWidth
        {
            get { return mLabelWidth; }
            set { mLabelWidth = value; Changed(); }
        }

        /// <summary>Width of the item when it shares a line; 0 shares the free width equally.</summary>
        public int ItemWidth
        {
            get { return mItemWidth; }
            set { mItemWidth = value; Changed(); }
        }

        /// <summary>False puts the item on the same line as the previous one.</summary>
        public bool NewLine
        {
            get { return mNewLine; }
            set { mNewLine = value; Changed(); }
        }

        /// <summary>True lets the row grow to the editing control's natural height.</summary>
        public bool AutoHeight
        {
            get { return mAutoHeight; }
            set { mAutoHeight = value; Changed(); }
        }

        public RescoItemStyle Style
        {
            get { return mStyle; }
            set { mStyle = value; Changed(); }
        }

        public HorizontalAlignment LabelAlignment
        {
            get { return mLabelAlignment; }
            set { mLabelAlignment = value; Changed(); }
        }

        public Color LabelBackColor
        {
            get { return mLabelBackColor; }
            set { mLabelBackColor = value; Changed(); }
        }

        public Font LabelFont
        {
            get { return mLabelFont; }
            set { mLabelFont = value; Changed(); }
        }

        public Color LabelForeColor
        {
            get { return mLabelForeColor; }
            set { mLabelForeColor = value; Changed(); }
        }

        public ItemBorder ItemBorder
        {
            get { return mItemBorder; }
            set { mItemBorder = value; Changed(); }
        }

        public Color TextBackColor
        {
            get { return mTextBackColor; }
            set { mTextBackColor = value; ApplyStyle(); }
        }

        public Font TextFont
        {
            get { return mTextFont; }
            set { mTextFont = value; ApplyStyle(); }
        }

        public Color TextForeColor
        {
            get { return mTextForeColor; }
            set { mTextForeColor = value; ApplyStyle(); }
        }

        /// <summary>The text painted instead of the editing control (read-only items), or null.</summary>
        internal virtual string ReadOnlyText
        {
            get { return null; }
        }

        internal bool ShowsEditor
        {
            get { return mControl != null && ReadOnlyText == null; }
        }

        /// <summary>The editing control's own height (what it needs to show one line).</summary>
        internal virtual int EditorHeight
        {
            get { return mControl == null ? 0 : mControl.GetPreferredSize(Size.Empty).Height; }
        }

        /// <summary>True when the editing control cannot be made shorter than EditorHeight.</summary>
        internal virtual bool EditorHeightFixed
        {
            get { return false; }
        }

        internal int MeasureHeight(Font labelFont, int labelTextWidth, int valueWidth)
        {
            if (mHeight == 0)
            {
                return mLabelHeight;
            }
            // The label always fits (desktop fonts are wider than the phone's); automatic height (-1)
            // and AutoHeight also let the row grow to the editing control's natural height.
            bool fit = mHeight < 0 || mAutoHeight;
            int height = mHeight > 0 ? mHeight : mLabelHeight;
            if (mLabel.Length > 0 && labelTextWidth > 0)
            {
                TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPadding;
                height = Math.Max(height, TextRenderer.MeasureText(mLabel, labelFont, new Size(labelTextWidth, 0), flags).Height + 4);
            }
            if (ShowsEditor && (fit || EditorHeightFixed))
            {
                height = Math.Max(height, EditorHeight + 2);
            }
            else if (fit && ReadOnlyText != null && valueWidth > 0)
            {
                Font font = mTextFont ?? Owner.Font;
                height = Math.Max(height, TextRenderer.MeasureText(ReadOnlyText, font, new Size(valueWidth, 0), TextFormatFlags.WordBreak).Height + 2);
            }
            return height;
        }

        internal void Changed()
        {
            if (Owner != null)
            {
                Owner.RefreshItems();
            }
        }

        private void ApplyStyle()
        {
            if (mControl != null)
            {
                mControl.Enabled = mEnabled;
                mControl.Font = mTextFont;
                mControl.ForeColor = mTextForeColor.IsEmpty ? SystemColors.WindowText : mTextForeColor;
                mControl.BackColor = mTextBackColor.IsEmpty ? DefaultTextBackColor : mTextBackColor;
            }
            Changed();
        }

        internal virtual Color DefaultTextBackColor
        {
            get { return SystemColors.Window; }
        }

        /// <summary>Changes the value from code: the view's ItemChanged is only for the user's edits.</summary>
        internal void SetValue(Action change)
        {
            mSettingValue = true;
            try
            {
                change();
            }
            finally
            {
                mSettingValue = false;
            }
            Changed();
        }

        internal void OnControlChanged(object sender, EventArgs e)
        {
            if (Owner != null && !mSettingValue)
            {
                Owner.RaiseItemChanged(this);
            }
        }
    }

    /// <summary>Ends a page; its Text is the page's title in the pager.</summary>
    public class ItemPageBreak : Item
    {
        private string mText = string.Empty;

        public string Text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; Changed(); }
        }
    }

    public class ItemTextBox : Item
    {
        private readonly TextBox mBox;

        public ItemTextBox()
            : base(new TextBox())
        {
            mBox = (TextBox)Control;
            mBox.BorderStyle = BorderStyle.FixedSingle;
            mBox.AutoSize = false;
            mBox.TextChanged += OnControlChanged;
        }

        public string Text
        {
            get { return mBox.Text; }
            set { SetValue(() => mBox.Text = value); }
        }

        public int MaxLength
        {
            get { return mBox.MaxLength; }
            set { mBox.MaxLength = value; }
        }

        public bool MultiLine
        {
            get { return mBox.Multiline; }
            set
            {
                mBox.Multiline = value;
                mBox.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
                Changed();
            }
        }

        public bool WordWrap
        {
            get { return mBox.WordWrap; }
            set { mBox.WordWrap = value; }
        }

        internal override string ReadOnlyText
        {
            get { return Style == RescoItemStyle.Label ? mBox.Text : null; }
        }

        internal override int EditorHeight
        {
            get { return mBox.Multiline ? 0 : mBox.PreferredHeight; }
        }
    }

    public class ItemComboBox : Item
    {
        private readonly ComboBox mBox;
        private string[] mStringData = new string[0];
        private int mSelectedIndex = -1;

        public ItemComboBox()
            : base(new ComboBox())
        {
            mBox = (ComboBox)Control;
            mBox.DropDownStyle = ComboBoxStyle.DropDownList;
            mBox.SelectedIndexChanged += OnControlChanged;
        }

        /// <summary>Both styles only let the user pick one of the StringData entries.</summary>
        public RescoComboBoxStyle DropDownStyle { get; set; }

        public string[] StringData
        {
            get { return mStringData; }
            set
            {
                mStringData = value ?? new string[0];
                SetValue(delegate
                {
                    mBox.Items.Clear();
                    mBox.Items.AddRange(mStringData);
                    // The designer may set SelectedIndex before the list: apply it now.
                    mBox.SelectedIndex = mSelectedIndex >= 0 && mSelectedIndex < mBox.Items.Count ? mSelectedIndex : -1;
                });
            }
        }

        public int SelectedIndex
        {
            get { return mBox.SelectedIndex; }
            set
            {
                mSelectedIndex = value;
                SetValue(() => mBox.SelectedIndex = value >= 0 && value < mBox.Items.Count ? value : -1);
            }
        }

        public string Text
        {
            get { return mBox.SelectedIndex >= 0 ? mStringData[mBox.SelectedIndex] : string.Empty; }
            set { SelectedIndex = Array.IndexOf(mStringData, value); }
        }

        internal override int EditorHeight
        {
            get { return mBox.PreferredHeight; }
        }

        internal override bool EditorHeightFixed
        {
            get { return true; }
        }
    }

    public class ItemNumeric : Item
    {
        private readonly NumericBox mBox;

        public ItemNumeric()
            : base(new NumericBox())
        {
            mBox = (NumericBox)Control;
            mBox.BorderStyle = BorderStyle.FixedSingle;
            mBox.ValueChanged += OnControlChanged;
        }

        public decimal NumericValue
        {
            get
            {
                mBox.Commit();
                return mBox.Value;
            }
            set
            {
                SetValue(() => mBox.ShowValue(false, Math.Max(mBox.Minimum, Math.Min(mBox.Maximum, value))));
            }
        }

        public decimal Minimum
        {
            get { return mBox.Minimum; }
            set { SetValue(() => mBox.Minimum = value); }
        }

        public decimal Maximum
        {
            get { return mBox.Maximum; }
            set { SetValue(() => mBox.Maximum = value); }
        }

        public decimal Increment
        {
            get { return mBox.Increment; }
            set { mBox.Increment = value; }
        }

        /// <summary>True lets the user clear the value (an empty box shows NoneText).</summary>
        public bool AllowNoneValue
        {
            get { return mBox.AllowNone; }
            set { mBox.AllowNone = value; }
        }

        /// <summary>What the item shows when it has no value (after ClearContents).</summary>
        public string NoneText
        {
            get { return mBox.NoneText; }
            set
            {
                mBox.NoneText = value ?? string.Empty;
                SetValue(() => mBox.ShowValue(mBox.IsNone, mBox.Value));
            }
        }

        /// <summary>What the item shows: the value, or NoneText when it has none.</summary>
        public string Text
        {
            get
            {
                mBox.Commit();
                return mBox.IsNone ? mBox.NoneText : mBox.Text;
            }
        }

        /// <summary>Removes the value: the item shows NoneText until a value is entered or set.</summary>
        public void ClearContents()
        {
            SetValue(() => mBox.ShowValue(true, 0));
        }

        internal override int EditorHeight
        {
            get { return mBox.PreferredHeight; }
        }

        internal override bool EditorHeightFixed
        {
            get { return true; }
        }

        /// <summary>A NumericUpDown that can also be empty ("none"): it then shows NoneText.</summary>
        private sealed class NumericBox : NumericUpDown
        {
            internal bool IsNone;
            internal bool AllowNone;
            internal string NoneText = string.Empty;
            private bool mValidating;

            /// <summary>Takes in what the user typed but has not confirmed yet.</summary>
            internal void Commit()
            {
                if (UserEdit && !mValidating)
                {
                    ValidateEditText();
                }
            }

            /// <summary>Shows the value (or NoneText), dropping what the user typed.</summary>
            internal void ShowValue(bool none, decimal value)
            {
                UserEdit = false;
                IsNone = none;
                if (!none)
                {
                    Value = value;
                }
                UpdateEditText();
            }

            protected override void UpdateEditText()
            {
                if (UserEdit && !mValidating)
                {
                    ValidateEditText();
                }
                else if (!IsNone)
                {
                    base.UpdateEditText();
                    // When the text was already the same, no TextChanged reset the flag: the next
                    // keystroke of the user must count as an edit.
                    ChangingText = false;
                }
                else
                {
                    UserEdit = false;
                    if (Text != NoneText)
                    {
                        ChangingText = true;
                        Text = NoneText;
                    }
                }
            }

            protected override void ValidateEditText()
            {
                if (mValidating)
                {
                    return;
                }
                mValidating = true;
                try
                {
                    bool wasNone = IsNone;
                    decimal before = Value;
                    string text = Text.Trim();
                    IsNone = AllowNone && (text.Length == 0 || text == NoneText.Trim());
                    if (IsNone)
                    {
                        UpdateEditText();
                    }
                    else
                    {
                        base.ValidateEditText();
                    }
                    if (wasNone != IsNone && (IsNone || Value == before))
                    {
                        OnValueChanged(EventArgs.Empty);
                    }
                }
                finally
                {
                    mValidating = false;
                }
            }

            public override void UpButton()
            {
                if (!LeaveNone())
                {
                    base.UpButton();
                }
            }

            public override void DownButton()
            {
                if (!LeaveNone())
                {
                    base.DownButton();
                }
            }

            /// <summary>The first spin of an empty box shows the current value instead of changing it.</summary>
            private bool LeaveNone()
            {
                Commit();
                if (!IsNone)
                {
                    return false;
                }
                ShowValue(false, Value);
                OnValueChanged(EventArgs.Empty);
                return true;
            }
        }
    }

    public class ItemCheckBox : Item
    {
        private readonly CheckBox mBox;

        public ItemCheckBox()
            : base(new CheckBox())
        {
            mBox = (CheckBox)Control;
            mBox.CheckStateChanged += OnControlChanged;
        }

        public bool Checked
        {
            get { return mBox.Checked; }
            set { SetValue(() => mBox.Checked = value); }
        }

        public string Text
        {
            get { return mBox.Text; }
            set { mBox.Text = value; Changed(); }
        }

        public bool ThreeState
        {
            get { return mBox.ThreeState; }
            set { mBox.ThreeState = value; }
        }

        /// <summary>On the phone a single tap toggles the box; on the desktop a click always does, so it is only stored.</summary>
        public bool QuickChange { get; set; }

        internal override Color DefaultTextBackColor
        {
            get { return Color.Transparent; }
        }
    }
}
