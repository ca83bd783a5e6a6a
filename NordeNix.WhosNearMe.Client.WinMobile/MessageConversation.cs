/*
 * Runs a chat with one profile. The constructor loads the whole conversation, and a 30-second
 * timer then asks DeviceManager only for messages after the latest timestamp seen so far. Each
 * fetch goes through LoadMessages, which appends rows to a UIDataCache table bound to the list and
 * scrolls to the newest row. Sending, viewing the profile and blocking all call DeviceManager
 * synchronously on the UI thread. The timer is paused while the modal profile view is open and
 * stopped when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using Microsoft.WindowsCE.Forms;
using System.Data.SqlTypes;
using Resco.Controls.OutlookControls;
using Resco.Controls.CommonControls;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    public class MessageConversation : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Resco.Controls.AdvancedList.AdvancedList advancedList1;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate1;
        private Resco.Controls.AdvancedList.TextCell textCell1;
        private Resco.Controls.AdvancedList.TextCell textCell3;
        private Resco.Controls.AdvancedList.TextCell textCell2;
        private InputPanel inputPanel1;
        private Label KeyboardPlaceholder;
        private Timer timer1;
        private Panel panel1;
        private ImageButton sendBtn;
        private TextBox textBox1;
        private ToolbarControl toolbarControl1;
        private ToolbarItem Back;
        private ToolbarItem Profile;
        private ToolbarItem Block;
        private MainMenu mainMenu1;

        /// <summary>
        /// This is the profile whose conversation is shown. The constructor sets it, and it is
        /// passed to every DeviceManager call in this form.
        /// </summary>
        private int profileId;
        /// <summary>
        /// Holds the newest message timestamp seen so far, kept as received rather than converted
        /// to local time, because it is sent back as the lower bound of the next fetch. It starts
        /// at the smallest SQL Server datetime.
        /// </summary>
        private DateTime lastMessage = SqlDateTime.MinValue.Value;
        /// <summary>
        /// Holds the Messages table. Rows are only appended, so it grows with every fetch.
        /// </summary>
        private UIDataCache m_uiCache = new UIDataCache();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageConversation));
            advancedList1 = new Resco.Controls.AdvancedList.AdvancedList();
            rowTemplate1 = new Resco.Controls.AdvancedList.RowTemplate();
            textCell1 = new Resco.Controls.AdvancedList.TextCell();
            textCell3 = new Resco.Controls.AdvancedList.TextCell();
            textCell2 = new Resco.Controls.AdvancedList.TextCell();
            inputPanel1 = new InputPanel();
            KeyboardPlaceholder = new Label();
            timer1 = new Timer();
            panel1 = new Panel();
            textBox1 = new TextBox();
            sendBtn = new ImageButton();
            toolbarControl1 = new ToolbarControl();
            Back = new ToolbarItem();
            Profile = new ToolbarItem();
            Block = new ToolbarItem();
            mainMenu1 = new MainMenu();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(sendBtn)).BeginInit();
            SuspendLayout();
            // 
            // advancedList1
            // 
            advancedList1.BackColor = Color.FromArgb(17, 156, 185);
            advancedList1.DataRows.Clear();
            advancedList1.Dock = DockStyle.Fill;
            advancedList1.KeyNavigation = true;
            advancedList1.Location = new Point(0, 0);
            advancedList1.Name = "advancedList1";
            advancedList1.ScrollbarOverlap = false;
            advancedList1.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.NoSelect;
            advancedList1.Size = new Size(240, 133);
            advancedList1.TabIndex = 0;
            advancedList1.Templates.Add(rowTemplate1);
            advancedList1.TouchScrolling = true;
            advancedList1.TouchSensitivity = 13;
            // 
            // rowTemplate1
            // 
            rowTemplate1.BackColor = Color.White;
            rowTemplate1.CellTemplates.Add(textCell1);
            rowTemplate1.CellTemplates.Add(textCell3);
            rowTemplate1.CellTemplates.Add(textCell2);
            rowTemplate1.Height = -1;
            rowTemplate1.Name = "rowTemplate1";
            // 
            // textCell1
            // 
            textCell1.CellSource.ColumnIndex = 0;
            textCell1.ForeColor = Color.FromArgb(17, 156, 185);
            textCell1.Location = new Point(4, 4);
            textCell1.Size = new Size(-1, 15);
            // 
            // textCell3
            // 
            textCell3.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            textCell3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            textCell3.CellSource.ColumnIndex = 1;
            textCell3.Location = new Point(4, 4);
            textCell3.Size = new Size(-1, 15);
            // 
            // textCell2
            // 
            textCell2.AutoHeight = true;
            textCell2.CellSource.ColumnIndex = 2;
            textCell2.Location = new Point(4, 19);
            textCell2.Size = new Size(-1, 15);
            // 
            // inputPanel1
            // 
            inputPanel1.EnabledChanged += new EventHandler(inputPanel1_EnabledChanged);
            // 
            // KeyboardPlaceholder
            // 
            KeyboardPlaceholder.BackColor = Color.FromArgb(17, 156, 185);
            KeyboardPlaceholder.Dock = DockStyle.Bottom;
            KeyboardPlaceholder.Location = new Point(0, 238);
            KeyboardPlaceholder.Name = "KeyboardPlaceholder";
            KeyboardPlaceholder.Size = new Size(240, 30);
            KeyboardPlaceholder.Visible = false;
            // 
            // timer1
            // 
            timer1.Interval = 30000;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // panel1
            // 
            panel1.Controls.Add(textBox1);
            panel1.Controls.Add(sendBtn);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 133);
            panel1.Name = "panel1";
            panel1.Size = new Size(240, 55);
            // 
            // textBox1
            // 
            textBox1.Dock = DockStyle.Fill;
            textBox1.Location = new Point(0, 0);
            textBox1.MaxLength = 2000;
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(200, 55);
            textBox1.TabIndex = 2;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
            textBox1.GotFocus += new EventHandler(textBox1_GotFocus);
            textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
            // 
            // sendBtn
            // 
            sendBtn.BackColor = Color.FromArgb(17, 156, 185);
            sendBtn.BorderColor = Color.Black;
            sendBtn.BorderEnabled = true;
            sendBtn.ButtonStyle = ImageButton.ButtonType.VistaButton;
            sendBtn.Dock = DockStyle.Right;
            sendBtn.Enabled = false;
            sendBtn.ForeColor = Color.White;
            sendBtn.ForeColorPressed = Color.White;
            sendBtn.GradientColors = new GradientColor(Color.Transparent, Color.Transparent, FillDirection.Vertical);
            sendBtn.GradientColorsPressed = new GradientColor(Color.Transparent, Color.Transparent, FillDirection.Vertical);
            sendBtn.Location = new Point(200, 0);
            sendBtn.Name = "sendBtn";
            sendBtn.PressedBorderColor = Color.Black;
            sendBtn.Size = new Size(40, 55);
            sendBtn.TabIndex = 3;
            sendBtn.TextDefault = "Send";
            sendBtn.VistaButtonInflate = new Size(0, 0);
            sendBtn.Click += new EventHandler(sendBtn_Click);
            // 
            // toolbarControl1
            // 
            toolbarControl1.ArrowsTransparency = 140;
            toolbarControl1.BackColor = Color.White;
            toolbarControl1.BackgroundImage = ((Bitmap)(resources.GetObject("toolbarControl1.BackgroundImage")));
            toolbarControl1.Dock = DockStyle.Bottom;
            toolbarControl1.EnableArrowsTransparency = false;
            toolbarControl1.ForeColor = SystemColors.ActiveCaption;
            toolbarControl1.Items.Add(Back);
            toolbarControl1.Items.Add(Profile);
            toolbarControl1.Items.Add(Block);
            toolbarControl1.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            toolbarControl1.Location = new Point(0, 188);
            toolbarControl1.Name = "toolbarControl1";
            toolbarControl1.Size = new Size(240, 50);
            toolbarControl1.StretchBackgroundImage = true;
            toolbarControl1.TabIndex = 4;
            toolbarControl1.SelectionChanged += new EventHandler(toolbarControl1_SelectionChanged);
            // 
            // Back
            // 
            Back.BackColor = Color.Empty;
            Back.CustomSize = new Size(50, 50);
            Back.ImageDefault = ((Bitmap)(resources.GetObject("Back.ImageDefault")));
            Back.ImagePressed = ((Bitmap)(resources.GetObject("Back.ImagePressed")));
            Back.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            Back.Name = "Back";
            Back.ToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
            // 
            // Profile
            // 
            Profile.BackColor = Color.Empty;
            Profile.CustomSize = new Size(50, 50);
            Profile.ImageDefault = ((Bitmap)(resources.GetObject("Profile.ImageDefault")));
            Profile.ImagePressed = ((Bitmap)(resources.GetObject("Profile.ImagePressed")));
            Profile.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            Profile.Name = "Profile";
            Profile.ToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
            // 
            // Block
            // 
            Block.BackColor = Color.Empty;
            Block.CustomSize = new Size(50, 50);
            Block.ImageDefault = ((Bitmap)(resources.GetObject("Block.ImageDefault")));
            Block.ImagePressed = ((Bitmap)(resources.GetObject("Block.ImagePressed")));
            Block.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            Block.Name = "Block";
            Block.ToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
            // 
            // MessageConversation
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(240, 268);
            Controls.Add(advancedList1);
            Controls.Add(panel1);
            Controls.Add(toolbarControl1);
            Controls.Add(KeyboardPlaceholder);
            Menu = mainMenu1;
            MinimizeBox = false;
            Name = "MessageConversation";
            Text = "Message";
            Closing += new System.ComponentModel.CancelEventHandler(MessageConversation_Closing);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(sendBtn)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The first fetch has no date bound. The timer starts only after this first load, so every
        /// poll begins from the newest timestamp already loaded.
        /// </summary>
        public MessageConversation(int ProfileID)
        {
            InitializeComponent();

            profileId = ProfileID;
            List<WhosNearMeLib.WebServicesConnection.MessageEntity> Messages = WhosNearMeLib.DataLayer.DeviceManager.GetMessageConversation(ProfileID);

            LoadMessages(Messages);

            timer1.Enabled = true;
        }

        /// <summary>
        /// Each row shows the local time, while lastMessage keeps the maximum raw timestamp.
        /// Example: a batch with messages at 10:00 and 10:05 leaves lastMessage at 10:05. An empty
        /// batch adds no rows and leaves lastMessage unchanged.
        /// </summary>
        private void LoadMessages(List<WhosNearMeLib.WebServicesConnection.MessageEntity> Messages)
        {
            foreach (WhosNearMeLib.WebServicesConnection.MessageEntity message in Messages)
            {
                m_uiCache.Messages.AddMessagesRow(message.SenderDisplayName, message.MessageTimestamp.ToLocalTime(), message.Message);
                if (message.MessageTimestamp > lastMessage)
                {
                    lastMessage = message.MessageTimestamp;
                }
            }

            // Rebinding lets the list pick up the appended rows. The scroll is skipped when the
            // table has no row to show.
            advancedList1.DataSource = m_uiCache.Messages;
            if (m_uiCache.Messages.Rows.Count > 0)
            {
                advancedList1.EnsureVisible(m_uiCache.Messages.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Passes lastMessage as the lower bound, so each poll requests only messages newer than
        /// those already loaded.
        /// </summary>
        private void UpdateMessages()
        {
            List<WhosNearMeLib.WebServicesConnection.MessageEntity> Messages = WhosNearMeLib.DataLayer.DeviceManager.GetMessageConversation(profileId, lastMessage);
            LoadMessages(Messages);
        }

        /// <summary>
        /// Clearing the box after a send fires this handler, which disables Send again.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (textBox1.Text.Length > 0)
            {
                sendBtn.Enabled = true;
            }
            else
            {
                sendBtn.Enabled = false;
            }
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        /// <summary>
        /// The form stays disabled while the send and the follow-up fetch run, so it takes no input
        /// until both finish. Clearing the text disables the Send button through TextChanged.
        /// UpdateMessages then pulls in whatever has arrived since lastMessage.
        /// </summary>
        private void SendMessage()
        {
            Cursor.Current = Cursors.WaitCursor;
            Enabled = false;
            WhosNearMeLib.DataLayer.DeviceManager.SendMessage(profileId, textBox1.Text);
            textBox1.Text = "";
            inputPanel1.Enabled = false;
            UpdateMessages();
            Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        /// <summary>
        /// Example: with a form Height of 268 and a VisibleDesktop height of 188, the placeholder
        /// becomes 268 - 188 - 55 = 25 pixels. Math.Max keeps the height at 0 instead of letting it
        /// go negative. After the layout change, the list scrolls back to the last row.
        /// </summary>
        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            if (inputPanel1.Enabled)
            {
                KeyboardPlaceholder.Visible = true;
                KeyboardPlaceholder.Height = Math.Max(0, this.Height - inputPanel1.VisibleDesktop.Height - 55);
            }
            else
            {
                KeyboardPlaceholder.Visible = false;
            }
            if (advancedList1.DataRows.Count > 0)
            {
                advancedList1.EnsureVisible(advancedList1.DataRows.Count - 1);
            }
        }

        /// <summary>
        /// Turning the timer off and on around the fetch restarts the 30-second countdown from the
        /// end of the fetch.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            UpdateMessages();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Stops polling so that no fetch runs for a form that is closing.
        /// </summary>
        private void MessageConversation_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// Enter sends the message, and the KeyPress handler below swallows the matching character.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) // iPAQ vs HTC
            {
                SendMessage();
            }
        }

        /// <summary>
        /// The Return that sent the message reaches the cleared box as a character next; handled
        /// here, it leaves no line break behind.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Indexes follow the order in which the items were added: Back, Profile, Block. If this
        /// form was opened from a ViewProfile, choosing Profile closes it and returns there rather
        /// than stacking a second view. Otherwise the profile opens modally with polling paused,
        /// and the messages are refreshed once it closes.
        /// </summary>
        private void toolbarControl1_SelectionChanged(object sender, EventArgs e)
        {
            if (toolbarControl1.SelectedIndex == 0) //Back
            {
                Close();
            }
            else if (toolbarControl1.SelectedIndex == 1) //View Profile
            {
                timer1.Enabled = false;
                if (Owner is ViewProfile)
                {
                    Close();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    ViewProfile frm = new ViewProfile(WhosNearMeLib.DataLayer.DeviceManager.GetProfile(profileId));
                    Cursor.Current = Cursors.Default;
                    frm.ShowDialog();
                    frm.Dispose();
                    UpdateMessages();
                    timer1.Enabled = true;
                }
            }
            else if (toolbarControl1.SelectedIndex == 2) //Block
            {
                // Button2 makes No the default answer. After a confirmed block, the conversation
                // closes.
                if (MessageBox.Show("Are you sure you want to block this user?", "Block User", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    WhosNearMeLib.DataLayer.DeviceManager.BlockUser(profileId);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("This user's device has been blocked.");
                    Close();
                }
            }
        }
   
    }
}
