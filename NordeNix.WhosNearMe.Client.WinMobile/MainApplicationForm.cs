/*
 * Runs the main window: four tabs for nearby users, conversations, the user's own profile and
 * options, all fed by heartbeat responses from a DeviceManager. The constructor connects,
 * subscribes to HeartbeatCompleted and renders the first response. Each later heartbeat goes
 * through ProcessHeartbeat, which moves onto the UI thread and rebuilds two UIDataCache tables
 * that back the two AdvancedList controls. The PauseHeartbeat flag is shared by the heartbeat path
 * and by every handler that opens a modal dialog, so refreshes are skipped while a dialog is open,
 * and most of those handlers request a heartbeat afterwards. LoadProfile and SaveProfile copy the
 * profile fields from and to CurrentUserProfile, and the close box only minimizes unless the Exit
 * button set IsClosing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Resco.Controls.DetailView;
using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedList;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Soma;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    public partial class MainApplicationForm : Form
    {
        #region Delegates
        /// <summary>
        /// Parameterless delegate that lets ProcessHeartbeat pass itself to Invoke when it is
        /// called off the UI thread.
        /// </summary>
        public delegate void DelegateStandardPattern();        
        #endregion

        #region "Properties"
        /// <summary>
        /// Forwards to the DeviceManager, so it is only valid after the constructor has assigned
        /// ThisDeviceManager.
        /// </summary>
        public ConnectionInfo InitialConnectionInfo { get { return this.ThisDeviceManager.InitialConnectionInfo; } }
        #endregion

        #region "Vars"
        protected DeviceManager ThisDeviceManager;
        /// <summary>
        /// Stays false until the constructor finishes. Notifications and the input-panel handlers
        /// check it, so nothing they would react to during startup pops up a bubble or the
        /// keyboard.
        /// </summary>
        private bool IsInitiliazed = false;
        /// <summary>
        /// Set only by exitBtn_Click. While it is false, MainApplicationForm_Closing turns a close
        /// request into a minimize.
        /// </summary>
        private bool IsClosing = false;
        /// <summary>
        /// Guards against reentry in ProcessHeartbeat. It is also held true while modal dialogs are
        /// open, so heartbeats that arrive then are dropped, not queued.
        /// </summary>
        private bool PauseHeartbeat = false;
        /// <summary>
        /// Holds the NearbyUsers and MessageConversations tables that the two lists bind to. The
        /// update methods lock on these tables while they rebuild them.
        /// </summary>
        UIDataCache dataCache = null;
        #endregion

        #region "Constructors"
        public MainApplicationForm()
        {
            // The cache must exist before the first ProcessHeartbeat below, which fills it.
            dataCache = new UIDataCache();

            // Must run before the template cell swaps below, because those read the cells that
            // InitializeComponent created.
            InitializeComponent();
            // Wait cursor covers the first connection and the first render. It is reset at the end
            // of the constructor.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            //Set the UI settings
            this.nearbyUsersList.Templates[0][0] = new WhosNearMe.Client.WinMobile.UILogic.Controls.WebImageCell((ImageCell)this.nearbyUsersList.Templates[0][0]);
            // Cell 0 of each template is the ImageCell bound to the image URL column (5 here, 4 in
            // the message list). Wrapping it in WebImageCell lets that column hold the URL
            // produced by WebImages.GetImageUrl instead of an image.
            this.nearbyUsersList.Templates[1][0] = new WhosNearMe.Client.WinMobile.UILogic.Controls.WebImageCell((ImageCell)this.nearbyUsersList.Templates[1][0]);
            // The same swap for both message templates, whose image cells read column 4.
            this.messageList.Templates[0][0] = new WhosNearMe.Client.WinMobile.UILogic.Controls.WebImageCell((ImageCell)this.messageList.Templates[0][0]);
            // Template 2, the footer, has no image cell and is left as it is.
            this.messageList.Templates[1][0] = new WhosNearMe.Client.WinMobile.UILogic.Controls.WebImageCell((ImageCell)this.messageList.Templates[1][0]);

            //Connect to the services
            ThisDeviceManager = DeviceManager.PerformInitialConnection();
            // Later heartbeats reach the UI only through this subscription.
            ThisDeviceManager.HeartbeatCompleted += this.ThisDeviceManager_HeartbeatCompleted;

            // Renders the response from the initial connection right away, without waiting for a
            // heartbeat event.
            ProcessHeartbeat();
            // Fills the profile tab from CurrentUserProfile. IsInitiliazed is still false, so the
            // focus and change handlers ignore whatever this triggers.
            LoadProfile();

            // Feeds column 0 of the footer row. The footer cell formats it as "Your ID: {0}".
            this.messageList.FooterRow.StringData = new string[] { this.ThisDeviceManager.FriendID };
            // Overrides the title the designer set. "{0:N2}" renders 1.3 as "1.30" in cultures
            // that use a dot, giving "Whos Near Me v1.30".
            this.optionsTitle.Text = "Whos Near Me v" + string.Format("{0:N2}", 1.3);

            // preselect first tab
            tabControl1.SelectedIndex = 0;
            // Splits the option and profile buttons into halves now, because Resize may not fire
            // before the first paint.
            UpdateControlsLayout();

            // From here on, notifications and input-panel switching become active.
            IsInitiliazed = true;
            // Ad targeting reads the profile and location details, so it has to follow LoadProfile
            // and the connection.
            SetMMBannerViewerProperties();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Asks the DeviceManager for a heartbeat. Its result comes back through HeartbeatCompleted
        /// and then ProcessHeartbeat.
        /// </summary>
        public void DoHeartbeat()
        {
            ThisDeviceManager.DoHeartbeat();
        }
        #endregion

        #region "WhosNearMeLib Interoperation"
        /// <summary>
        /// This is the main event that is triggered on a each heartbeat
        /// </summary>
        private void ThisDeviceManager_HeartbeatCompleted(object sender, EventArgs e)
        {
            // May be raised on a non-UI thread. ProcessHeartbeat handles the marshalling.
            ProcessHeartbeat();
        }

        /// <summary>
        /// This method processes the output of each heartbeat response and
        /// performs UI updates as necesary
        /// </summary>
        private void ProcessHeartbeat()
        {
            // Invoke blocks the calling thread until the UI thread has run the update, then the
            // off-thread call returns.
            if (this.InvokeRequired) { this.Invoke(new DelegateStandardPattern(this.ProcessHeartbeat)); return; }
            // Skips this response if an update is already running or a modal dialog is open. The
            // lists keep their old data until the next heartbeat.
            if (this.PauseHeartbeat) { return; }

            this.PauseHeartbeat = true;

            // Both tables are rebuilt from the same response object, so the nearby list and the
            // conversation list always come from one snapshot.
            var lhr = ThisDeviceManager.LatestHeartbeatResponse;
            UpdateNearbyUsersDataCache(lhr);
            UpdateMessageConversationsDataCache(lhr);

            this.PauseHeartbeat = false;
        }

        private void UpdateUnreadMessageCount(int unreadCount, int newNotifications)
        {
            // Shows the bubble only when all four hold: there are unread conversations, the user
            // has notifications on, startup is done, and the server reports at least one new
            // message in this heartbeat. For example, unreadCount 2 with NewMessageCount 0 shows
            // nothing new.
            if (unreadCount > 0 && this.ThisDeviceManager.AppSettings.ShowNotifications && this.IsInitiliazed && newNotifications > 0)
            {
                var messageBuilder = new System.Text.StringBuilder();

                // The bubble body is HTML. The hrefs "view" and "ignore" come back as e.Response
                // in notification1_ResponseSubmitted.
                messageBuilder.Append("<html><body>");
                messageBuilder.Append("<font color=\"#000000\"><b>" + unreadCount.ToString() + " new messages!</b></font>");
                messageBuilder.Append("&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"view\">View</a>");
                messageBuilder.Append("&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"ignore\">Dismiss</a>");
                messageBuilder.Append("</body></html>");

                notification1.Text = messageBuilder.ToString();
                notification1.Caption = "Who's Near Me";
                notification1.Visible = true;
            }

            // Hides the bubble when nothing is unread or notifications are off. In the in-between
            // case (unread but no new messages) an existing bubble is left as it is.
            if (unreadCount == 0 || (!this.ThisDeviceManager.AppSettings.ShowNotifications))
            {
                notification1.Visible = false;
            }

            this.MessagesPage.TabItem.Text = unreadCount.ToString();

            // Pads single digits with a space, so "5" becomes " 5" and "12" stays as is. This
            // matches the designer's initial " 0".
            if (this.MessagesPage.TabItem.Text.Length == 1)
            {
                this.MessagesPage.TabItem.Text = " " + this.MessagesPage.TabItem.Text;
            }

            // Crimson marks the tab while any conversation has unread messages.
            if (unreadCount > 0)
            {
                this.MessagesPage.TabItem.ForeColor = System.Drawing.Color.Crimson;
            }
            else
            {
                this.MessagesPage.TabItem.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Sets the title, the menu and the ad banner for each tab. The banner shows only on the
        /// two list tabs.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.Text = "People Nearby";

                    if (this.Menu != null) { this.Menu = null; }

                    this.mmAdControl.Visible = true;
                    break;
                case 1:
                    this.Text = "Conversations";

                    if (this.Menu != null) { this.Menu = null; }

                    this.mmAdControl.Visible = true;
                    break;
                case 2:
                    this.Text = "Your Profile";

                    // Only the profile tab gets a menu object. Every other tab clears it.
                    this.Menu = new MainMenu();
                    
                    this.mmAdControl.Visible = false;
                    break;
                case 3:
                    this.Text = "Options";

                    if (this.Menu != null) { this.Menu = null; }

                    this.mmAdControl.Visible = false;
                    break;
            }

            // Every tab change hides the soft keyboard. The profile item handlers turn it back on
            // when a text item gets focus.
            this.inputPanel1.Enabled = false;
        }

        private void MainApplicationForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close box does not end the app. It cancels the close and minimizes, so
            // heartbeats keep running in the background.
            if (!this.IsClosing)
            {
                e.Cancel = true;

                UILogic.NativeMethods.MinimizeWindow.Minimize(this);
            }
            else
            {
                // Only when exitBtn_Click has set IsClosing does a close go through. The process
                // is killed, with Application.Exit and then Close as fallbacks if the kill throws.
                e.Cancel = false;

                try
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    try { System.Windows.Forms.Application.Exit(); }
                    catch { this.Close(); }
                }
            }
        }
        #endregion

        #region "Form Event Handlers"

        /// <summary>
        /// Because KeyPreview is on, this sees keys before the child controls. It marks them
        /// handled unless a branch below gives them back.
        /// </summary>
        private void MainApplicationForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;

            // Down moves the active row one step and stops at the last row. On tabs other than the
            // two lists the key is passed on.
            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                if (this.tabControl1.SelectedIndex == 0)
                {
                    if (this.nearbyUsersList.DataRows.Count > 0) 
                    {
                        // With no active row (-1), the test -1 < Count-1 already holds when there
                        // is at least one row, so the first Down press selects row 0.
                        if (this.nearbyUsersList.ActiveRowIndex < this.nearbyUsersList.DataRows.Count - 1)
                        { this.nearbyUsersList.ActiveRowIndex = this.nearbyUsersList.ActiveRowIndex + 1; }
                        else if (this.nearbyUsersList.ActiveRowIndex == -1)
                        { this.nearbyUsersList.ActiveRowIndex = 0; }
                    }
                }
                else if (this.tabControl1.SelectedIndex == 1)
                {
                    if (this.messageList.DataRows.Count > 0) 
                    {
                        if (this.messageList.ActiveRowIndex < this.messageList.DataRows.Count - 1)
                        { this.messageList.ActiveRowIndex = this.messageList.ActiveRowIndex + 1; }
                        else if (this.messageList.ActiveRowIndex == -1)
                        { this.messageList.ActiveRowIndex = 0; }
                    }
                }
                else
                {
                    e.Handled = false;
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                // Up stops at row 0. With no active row it selects row 0.
                if (this.tabControl1.SelectedIndex == 0)
                {
                    if (this.nearbyUsersList.DataRows.Count > 0) 
                    {
                        if (this.nearbyUsersList.ActiveRowIndex > 0)
                        { this.nearbyUsersList.ActiveRowIndex = this.nearbyUsersList.ActiveRowIndex - 1; }
                        else if (this.nearbyUsersList.ActiveRowIndex == -1)
                        { this.nearbyUsersList.ActiveRowIndex = 0; }
                    }
                }
                else if (this.tabControl1.SelectedIndex == 1)
                {
                    if (this.messageList.DataRows.Count > 0) 
                    {
                        if (this.messageList.ActiveRowIndex > 0)
                        { this.messageList.ActiveRowIndex = this.messageList.ActiveRowIndex - 1; }
                        else if (this.messageList.ActiveRowIndex == -1)
                        { this.messageList.ActiveRowIndex = 0; }
                    }
                }
                else
                {
                    e.Handled = false;
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                // Left and Right move between tabs, clamped to the first and last tab. They stay
                // handled even at the ends.
                if (this.tabControl1.SelectedIndex > 0) 
                { this.tabControl1.SelectedIndex = this.tabControl1.SelectedIndex - 1; }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                if (this.tabControl1.SelectedIndex < this.tabControl1.TabPages.Count - 1) 
                { this.tabControl1.SelectedIndex = this.tabControl1.SelectedIndex + 1; }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // Enter clears the active row, so the expanded 80-pixel selected template with its
                // buttons folds back to the 40-pixel row.
                if (this.tabControl1.SelectedIndex == 0)
                { 
                    this.nearbyUsersList.ActiveRowIndex = -1; 
                }
                else if (this.tabControl1.SelectedIndex == 1)
                {
                    this.messageList.ActiveRowIndex = -1;
                }
                else
                {
                    e.Handled = false; 
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Keeps the half-width button split when the screen rotates or resizes.
        /// </summary>
        private void MainApplicationForm_Resize(object sender, EventArgs e)
        {
            UpdateControlsLayout();
        }

        private void UpdateControlsLayout()
        {
            // Each button gets half of its parent panel's width. For example, a 240-pixel panel
            // gives two 120-pixel buttons, and the docking places one on each side.
            changePhotoBtn.Width = changePhotoBtn.Parent.Width / 2;
            saveProfileBtn.Width = saveProfileBtn.Parent.Width / 2;

            forceRefreshBtn.Width = forceRefreshBtn.Parent.Width / 2;
            settingsBtn.Width = settingsBtn.Parent.Width / 2;
            minimizeBtn.Width = minimizeBtn.Parent.Width / 2; 
        }
        #endregion

        #region "System Event Handlers"
        /// <summary>
        /// Public entry for other code to switch tabs. The change fires
        /// tabControl1_SelectedIndexChanged as a user click would.
        /// </summary>
        public void SelectTab(int Index)
        {
            this.tabControl1.SelectedIndex = Index;
        }
        #endregion

        #region "Updating Data Sources"
        /// <summary>
        /// Rebuilds the nearby-users table from scratch on each heartbeat, then rebinds the list to
        /// its sorted view.
        /// </summary>
        private void UpdateNearbyUsersDataCache(NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.DeviceHeartbeatResponseEntity LatestHeartbeatResponse)
        {
            // The lock is taken on the table itself, so any other code that locks the same table
            // waits until the rebuild and the rebind are done.
            lock (this.dataCache.NearbyUsers)
            {
                this.nearbyUsersList.SuspendLayout();

                // The table is cleared, not merged, so users missing from this response disappear
                // at once.
                this.dataCache.NearbyUsers.Clear();

                foreach (NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.NearbyUserEntity thisUser in LatestHeartbeatResponse.NearbyUsers)
                {
                    // Column order matters: the designer binds cells to 1 (name), 2 (gender), 3
                    // (age), 4 (distance text) and 5 (image URL), and button handlers read the
                    // profile ID from column 0. Age 25 becomes "25yrs", with no age it becomes
                    // "--", and distance 3.6 becomes "4 mi" when UnitsMeasure is 0 and "4 km"
                    // otherwise.
                    dataCache.NearbyUsers.AddNearbyUsersRow(
                        thisUser.DeviceProfileID,
                        thisUser.DisplayName,
                        DataTypeLookup.GetGender(thisUser.GenderID),
                        thisUser.Age.HasValue ? thisUser.Age.ToString() + "yrs" : "--",
                        string.Format("{0:N0}" + (this.ThisDeviceManager.AppSettings.UnitsMeasure == 0 ? " mi" : " km"), thisUser.Distance),
                        UILogic.Images.WebImages.GetImageUrl(thisUser.DisplayImageID, false),
                        thisUser.Distance);
                }

                // Sorts on DistanceInt, not the formatted text, so "10 mi" comes after "9 mi".
                this.dataCache.NearbyUsers.DefaultView.Sort = "DistanceInt";

                // The list is rebound to the view, so the view's sort decides the row order.
                nearbyUsersList.DataSource = this.dataCache.NearbyUsers.DefaultView;
                this.nearbyUsersList.ResumeLayout(true);
                // The tab label shows the number of nearby users in this response.
                this.NearbyPage.TabItem.Text = this.dataCache.NearbyUsers.Rows.Count.ToString();
            }
        }

        private static bool MergeNearbyUserTableChanges(UIDataCache.NearbyUsersDataTable oldTbl, UIDataCache.NearbyUsersDataTable newTbl)
        {
            bool removedRows = false;

            //Delete db rows that no longer exist in the dataset
            for (int oldIndex = 0; oldIndex < oldTbl.Rows.Count; oldIndex++)
            {
                object newRow = newTbl.FindByDeviceProfileID(((UIDataCache.NearbyUsersRow)oldTbl.Rows[oldIndex]).DeviceProfileID);

                if (newRow == null)
                {
                    oldTbl.Rows.RemoveAt(oldIndex);
                    oldIndex--; //Since we removed a row the later rows were all moved up a slot.  Therefore we need to actually
                    //re-examine the same slot again since there's another row in it.
                    removedRows = true;
                }
            }

            //Add rows that are in the new dataset but not the db and update any that do exist
            foreach (UIDataCache.NearbyUsersRow newRow in newTbl.Rows)
            {
                oldTbl.LoadDataRow(newRow.ItemArray, LoadOption.Upsert);
            }

            oldTbl.DefaultView.Sort = "DistanceInt";

            return removedRows;
        }

        /// <summary>
        /// Buttons exist only in the selected-row template, so this fires only for the expanded
        /// row. The branch is chosen by the cell's designer name.
        /// </summary>
        private void nearbyUsersList_ButtonClick(object sender, CellEventArgs e)
        {
            switch (e.Cell.Name)
            {
                case "ViewProfile":
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        // Column 0 of the row is the DeviceProfileID added in
                        // UpdateNearbyUsersDataCache.
                        int DeviceProfileID = Convert.ToInt32(e.DataRow[0]);
                        NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.ProfileEntityEx ThisProfile = DeviceManager.GetProfile(DeviceProfileID);
                        ViewProfile vpForm = new ViewProfile(ThisProfile);

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        // Heartbeats are paused only after the profile has been fetched, and only
                        // for as long as the modal dialog is open.
                        this.PauseHeartbeat = true;

                        vpForm.ShowDialog();
                        vpForm.Dispose();

                        this.PauseHeartbeat = false;
                    }
                    catch (Exception ex)
                    {
                        // A failed fetch or dialog is logged without rethrowing and shown as a
                        // message box. If the dialog itself throws, PauseHeartbeat is not reset on
                        // this path.
                        ErrorLogFile.LogError(ex, false);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        MessageBox.Show("Unable to show user's profile.  Please try again.", "Failure");
                    }


                    break;
                case "Message":
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        int DeviceProfileID = Convert.ToInt32(e.DataRow[0]);
                        // Unlike the message-list handlers, this one does not call DoHeartbeat
                        // after the dialog closes, so read counts update on the next regular
                        // heartbeat.
                        MessageConversation messageForm = new MessageConversation(DeviceProfileID);

                        this.PauseHeartbeat = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                        messageForm.ShowDialog();
                        messageForm.Dispose();
                        this.PauseHeartbeat = false;
                    }
                    catch (Exception ex)
                    {
                        ErrorLogFile.LogError(ex, false);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        MessageBox.Show("Unable to open conversation.  Please try again.", "Failure");
                    }

                    break;
                default:
                    break;
            }
        }

        private static void MergeMessageConvoTableChanges(UIDataCache.MessageConversationsDataTable oldTbl, UIDataCache.MessageConversationsDataTable newTbl)
        {
            //Delete db rows that no longer exist in the dataset
            for (int oldIndex = 0; oldIndex < oldTbl.Rows.Count; oldIndex++)
            {
                object newRow = newTbl.FindByDeviceProfileID(((UIDataCache.MessageConversationsRow)oldTbl.Rows[oldIndex]).DeviceProfileID);

                if (newRow == null)
                {
                    oldTbl.Rows.RemoveAt(oldIndex);
                    oldIndex--; //Since we removed a row the later rows were all moved up a slot.  Therefore we need to actually
                    //re-examine the same slot again since there's another row in it.
                }
            }

            oldTbl.BeginLoadData();
            //Add rows that are in the new dataset but not the db and update any that do exist
            foreach (UIDataCache.MessageConversationsRow newRow in newTbl.Rows)
            {
                oldTbl.LoadDataRow(newRow.ItemArray, LoadOption.Upsert);
            }
            oldTbl.EndLoadData();
            oldTbl.AcceptChanges();
            oldTbl.DefaultView.Sort = "LastMessageTimestamp DESC";
        }

        /// <summary>
        /// Rebuilds the conversations table from the response and updates the unread badge and
        /// notification at the end.
        /// </summary>
        private void UpdateMessageConversationsDataCache(NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.DeviceHeartbeatResponseEntity LatestHeartbeatResponse)
        {
            int unreadCount = 0;
            // The lock is taken on the table itself, which blocks only other code that locks the
            // same table.
            lock (this.dataCache.MessageConversations)
            {
                this.messageList.SuspendLayout();

                dataCache.MessageConversations.Clear();

                foreach (NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.MessageConversationEntity thisConversation in LatestHeartbeatResponse.Messages)
                {
                    // Hides a conversation whose newest message is not later than the time
                    // recorded by a local delete. The conversation returns once a newer message
                    // arrives.
                    if (thisConversation.LastMessageTimestamp > DeletedMessagesManager.GetLastDeletedMessageTime(thisConversation.OtherPartyProfileId))
                    {
                        // Column 0 is the other party's profile ID, which the Open and Delete
                        // handlers read. The summary reads, for example, "5 msg (last on <local
                        // time>)", and the status is "Read" or "3 new".
                        dataCache.MessageConversations.AddMessageConversationsRow(
                            thisConversation.OtherPartyProfileId,
                            thisConversation.OtherPartyDisplayName,
                            thisConversation.TotalMessageCount.ToString() + " msg (last on " + thisConversation.LastMessageTimestamp.ToLocalTime().ToString() + ")",
                            thisConversation.TotalUnreadMessageCount == 0 ? "Read" : thisConversation.TotalUnreadMessageCount.ToString() + " new",
                            UILogic.Images.WebImages.GetImageUrl(thisConversation.OtherPartyDisplayImageId, false),
                            thisConversation.LastMessageTimestamp);

                        // Counts conversations with unread messages, not messages. For example,
                        // two conversations with 3 and 1 unread give 2.
                        if (thisConversation.TotalUnreadMessageCount > 0) { unreadCount++; }
                    }
                }

                // Newest conversation first.
                dataCache.MessageConversations.DefaultView.Sort = "LastMessageTimestamp DESC";

                this.messageList.DataSource = this.dataCache.MessageConversations.DefaultView;
                this.messageList.ResumeLayout(true);

                // Called inside the lock, after the list has been rebound, so the badge matches
                // the rows shown.
                UpdateUnreadMessageCount(unreadCount, LatestHeartbeatResponse.NewMessageCount);
            }
        }
        #endregion

        #region "Message Conversation List event handlers"
        /// <summary>
        /// Any response hides the bubble. Only the "view" link also brings the window forward on
        /// the Conversations tab.
        /// </summary>
        private void notification1_ResponseSubmitted(object sender, Microsoft.WindowsCE.Forms.ResponseSubmittedEventArgs e)
        {
            this.notification1.Visible = false;

            if (e.Response == "view")
            {
                this.Show();
                this.tabControl1.SelectedIndex = 1;
            }
        }

        private void messageList_ButtonClick(object sender, CellEventArgs e)
        {
            // OpenButton and DeleteButton exist only in the expanded row template, while
            // MessageFriendBtn sits in the footer row.
            if (e.Cell.Name == "OpenButton")
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    int DeviceProfileID = Convert.ToInt32(e.DataRow[0]);
                    MessageConversation messageForm = new MessageConversation(DeviceProfileID);

                    this.PauseHeartbeat = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    messageForm.ShowDialog();
                    messageForm.Dispose();
                    this.PauseHeartbeat = false;
                    // Requests a heartbeat right after the conversation closes, so unread counts
                    // and ordering refresh.
                    DoHeartbeat();
                }
                catch (Exception ex)
                {
                    ErrorLogFile.LogError(ex, false);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Unable to open conversation.  Please try again.", "Failure");
                }
            }
            else if (e.Cell.Name == "DeleteButton")
            {
                int DeviceProfileID = Convert.ToInt32(e.DataRow[0]);
                // The timestamp is read by column name from the row being deleted. It becomes the
                // cutoff that the filter in UpdateMessageConversationsDataCache compares against.
                DateTime MessageTimestamp = Convert.ToDateTime(e.DataRow["LastMessageTimestamp"]);

                // The delete is recorded first, so the next heartbeat keeps the conversation
                // hidden.
                DeletedMessagesManager.DeleteMessage(DeviceProfileID, MessageTimestamp);

                // Also removes the row from the cache at once, so it vanishes without waiting for
                // a heartbeat. At most one row is removed, because the loop returns at the first
                // match.
                for (int index = 0; index < this.dataCache.MessageConversations.Rows.Count; index++)
                {
                    if (((UIDataCache.MessageConversationsRow)this.dataCache.MessageConversations.Rows[index]).DeviceProfileID == DeviceProfileID)
                    {
                        this.dataCache.MessageConversations.Rows.RemoveAt(index);
                        this.messageList.Update();

                        return;
                    }
                }
            }
            else if (e.Cell.Name == "MessageFriendBtn")
            {
                // Routes the footer button to the same flow as a friend-ID message.
                msgFriend_Click(sender, e);
            }
        }

        private void messageList_CellClick(object sender, CellEventArgs e)
        {
            // Only the large photo in the expanded row is selectable, so only that cell opens the
            // profile.
            if (e.Cell.Name == "messageImageb")
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    int DeviceProfileID = Convert.ToInt32(e.DataRow[0]);
                    NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection.ProfileEntityEx ThisProfile = DeviceManager.GetProfile(DeviceProfileID);
                    ViewProfile vpForm = new ViewProfile(ThisProfile);

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    this.PauseHeartbeat = true;

                    vpForm.ShowDialog();
                    vpForm.Dispose();

                    this.PauseHeartbeat = false;
                    // Requests a heartbeat once the profile dialog closes, like the other dialog
                    // handlers.
                    DoHeartbeat();
                }
                catch (Exception ex)
                {
                    ErrorLogFile.LogError(ex, false);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Unable to open user's profile.  Please try again.", "Failure");
                }
            }
        }
        #endregion

        #region "Profile Events"
        private void LoadProfile()
        {
            this.DisplayNameTextBox.Text = this.ThisDeviceManager.CurrentUserProfile.DisplayName;
            // GenderID is 1-based and the combo index 0-based: 1 is "Unspecified", 2 is "Male", 3
            // is "Female".
            this.GenderComboBox.SelectedIndex = this.ThisDeviceManager.CurrentUserProfile.GenderID - 1;

            if (this.ThisDeviceManager.CurrentUserProfile.Age != null)
            {
                // NumericValue has to fall within the designer range of 13 to 125.
                this.AgeTextBox.NumericValue = this.ThisDeviceManager.CurrentUserProfile.Age.Value;
            }
            else
            {
                // AllowNoneValue is on, so a missing age shows as the none text. SaveProfile maps
                // that back to null.
                this.AgeTextBox.ClearContents();
            }

            this.IntrestsTextBox.Text = this.ThisDeviceManager.CurrentUserProfile.Intrests;
            this.AdditionalInformation.Text = this.ThisDeviceManager.CurrentUserProfile.AdditionalInformation;
        }

        private void SaveProfile()
        {
            this.ThisDeviceManager.CurrentUserProfile.DisplayName = this.DisplayNameTextBox.Text;
            // A name that is blank after trimming is saved as "Anonymous".
            if (this.ThisDeviceManager.CurrentUserProfile.DisplayName.Trim().Length == 0) { this.ThisDeviceManager.CurrentUserProfile.DisplayName = "Anonymous"; }
            this.ThisDeviceManager.CurrentUserProfile.GenderID = this.GenderComboBox.SelectedIndex + 1;

            // Detects an empty age by comparing the shown text with NoneText, since NumericValue
            // still holds a number in that case.
            if (this.AgeTextBox.Text == this.AgeTextBox.NoneText)
            {
                this.ThisDeviceManager.CurrentUserProfile.Age = null;
            }
            else
            {
                // The cast drops any fraction. Values are already held within 13 to 125.
                this.ThisDeviceManager.CurrentUserProfile.Age = (int)this.AgeTextBox.NumericValue;
            }

            this.ThisDeviceManager.CurrentUserProfile.Intrests = this.IntrestsTextBox.Text;
            this.ThisDeviceManager.CurrentUserProfile.AdditionalInformation = this.AdditionalInformation.Text;

            // The DeviceManager persists the profile. Any exception reaches saveProfileBtn_Click,
            // which reports it.
            this.ThisDeviceManager.SaveProfile();
        }

        private void changePhotoBtn_Click(object sender, EventArgs e)
        {
            // The policy warning is shown every time, before the picker opens.
            MessageBox.Show("Please note that uploading a profile photo containing nudity is against Who's Near Me policy.  If you upload a profile photo containing nudity you will be banned from the application.", "No Nudity Allowed", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            Microsoft.WindowsMobile.Forms.SelectPictureDialog picker = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();
            picker.CameraAccess = true;
            picker.Title = "Profile Photo...";
            picker.ShowDrmContent = false;

            // Heartbeats stay paused through both the picker and the upload. The flag is reset at
            // the end whether the user picks a photo or cancels.
            this.PauseHeartbeat = true;

            if (picker.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    byte[] imageBinaryData = null;

                    // The whole file is read into memory and passed on as one byte array.
                    using (FileStream fileStream = new FileStream(picker.FileName, FileMode.Open, FileAccess.Read))
                    {
                        imageBinaryData = new byte[fileStream.Length];
                        fileStream.Read(imageBinaryData, 0, (int)fileStream.Length);
                        fileStream.Close();
                    }

                    // Called on the DeviceManager type with the user's own profile ID. The message
                    // below says the upload goes on in the background.
                    DeviceManager.SaveProfileImage(this.ThisDeviceManager.CurrentUserProfile.DeviceProfileID, imageBinaryData);

                    MessageBox.Show("Photo is uploading in the background.");
                }
                catch (Exception ex)
                {
                    ErrorLogFile.LogError(ex, false);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("Unable to upload new profile photo.  Please try again.", "Failure");
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            this.PauseHeartbeat = false;
        }

        private void saveProfileBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SaveProfile();
                MessageBox.Show("Profile saved.");
            }
            catch (Exception ex)
            {
                ErrorLogFile.LogError(ex, false);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("Unable to save profile.  Please try again.", "Failure");
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Hides the keyboard only when focus leaves the detail view entirely. Moving between items
        /// keeps it up.
        /// </summary>
        private void userProfileView_ItemLostFocus(object sender, ItemEventArgs e)
        {
            if (this.userProfileView.SelectedItem == null)
            {
                inputPanel1.Enabled = false;
            }
        }

        /// <summary>
        /// Same logic as ItemGotFocus: combo boxes hide the keyboard, numeric items switch it to
        /// numeric input, and other items use alphabetic input.
        /// </summary>
        private void userProfileView_ItemChanged(object sender, ItemEventArgs e)
        {
            if (IsInitiliazed)
            {
                if (e.item != null)
                {
                    if (e.item is ItemComboBox)
                    { inputPanel1.Enabled = false; }
                    else
                    {
                        if (e.item.Control != null)
                        {
                            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(e.item.Control, e.item is ItemNumeric ? Microsoft.WindowsCE.Forms.InputMode.Numeric : Microsoft.WindowsCE.Forms.InputMode.AlphaABC);
                        }

                        inputPanel1.Enabled = true;
                    }
                }
                else
                {
                    inputPanel1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Once initialized, a focused text item gets the keyboard, a combo box hides it, and a
        /// null item also hides it.
        /// </summary>
        private void userProfileView_ItemGotFocus(object sender, ItemEventArgs e)
        {
            if (IsInitiliazed)
            {
                if (e.item != null)
                {
                    if (e.item is ItemComboBox)
                    { inputPanel1.Enabled = false; }
                    else
                    {
                        if (e.item.Control != null)
                        {
                            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(e.item.Control, e.item is ItemNumeric ? Microsoft.WindowsCE.Forms.InputMode.Numeric : Microsoft.WindowsCE.Forms.InputMode.AlphaABC);
                        }

                        inputPanel1.Enabled = true;
                    }
                }
                else
                {
                    inputPanel1.Enabled = false;
                }
            }
        }

        private void settingsBtn_Click(object sender, EventArgs e)
        {
            // Passes the current settings and location provider in and reads NewSettings
            // afterwards whatever the dialog returns. A heartbeat then runs at once.
            SettingsForm sForm = new SettingsForm(this.ThisDeviceManager.AppSettings, ThisDeviceManager.CurrentLocationProvider);
            sForm.ShowDialog();
            this.ThisDeviceManager.AppSettings = sForm.NewSettings;
            DoHeartbeat();
        }

        private void forceRefreshBtn_Click(object sender, EventArgs e)
        {
            // A manual refresh is the same as the periodic one, so the result arrives through
            // HeartbeatCompleted.
            DoHeartbeat();
        }

        private void exitBtn_Click(object sender, EventArgs e)
        {
            // Set first, so that if the kill fails and Exit or Close raises Closing, the handler
            // lets the close through instead of minimizing.
            this.IsClosing = true;

            try
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch
            {
                try { System.Windows.Forms.Application.Exit(); }
                catch { this.Close(); }
            }
        }

        private void minimizeBtn_Click(object sender, EventArgs e)
        {
            // The same native minimize that the close box uses.
            UILogic.NativeMethods.MinimizeWindow.Minimize(this);
        }

        private void SetSOMABannerViewerProperties()
        {
            SOMAEnvironment.City = this.ThisDeviceManager.AdvertiserCustomerDetails.City;
            SOMAEnvironment.Zip = this.ThisDeviceManager.AdvertiserCustomerDetails.ZIP;
            SOMAEnvironment.Country = this.ThisDeviceManager.AdvertiserCustomerDetails.Country;
            SOMAEnvironment.ContentKeyWords = this.ThisDeviceManager.CurrentUserProfile.Intrests.Replace(" ", ",").Replace(",,", ",").Replace(",,", ",");
            SOMAEnvironment.GpsVal = this.ThisDeviceManager.AdvertiserCustomerDetails.Coordinates;
            if (this.ThisDeviceManager.CurrentUserProfile.Age != null) { SOMAEnvironment.Age = (short)this.ThisDeviceManager.CurrentUserProfile.Age.Value; } else { SOMAEnvironment.Age = 30; }
            // Only GenderID 3 ("Female") is sent as female. Both 1 ("Unspecified") and 2 are sent as male.
            SOMAEnvironment.Gender = this.ThisDeviceManager.CurrentUserProfile.GenderID == 3 ? SOMAConstants.UserGender.Female : SOMAConstants.UserGender.Male;
            SOMAEnvironment.DeviceID = NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods.UniqueDeviceID.GetDeviceID();

            this.mmAdControl.RotateAds = true;
        }

        private void SetMMBannerViewerProperties()
        {
            // Coordinates are expected as "latitude,longitude". Latitude and longitude are set
            // only when the split yields exactly two parts.
            var coords = this.ThisDeviceManager.AdvertiserCustomerDetails.Coordinates.Split(',');
            if (coords.Length == 2) { MMEnvironment.Latitude = coords[0].Trim(); MMEnvironment.Longitude = coords[1].Trim(); }
            // With no age set, MMEnvironment.Age is left unchanged.
            if (this.ThisDeviceManager.CurrentUserProfile.Age != null) { MMEnvironment.Age = this.ThisDeviceManager.CurrentUserProfile.Age.Value.ToString(); }
            // "female" is sent only for GenderID 3. "Unspecified" (1) and "Male" (2) are both sent
            // as "male".
            MMEnvironment.Gender = this.ThisDeviceManager.CurrentUserProfile.GenderID == 3 ? "female" : "male";
            MMEnvironment.DeviceID = NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods.UniqueDeviceID.GetDeviceID();

            // For CountryCode "1", State and ZIP must be numeric strings, because int.Parse throws
            // otherwise and this runs from the constructor.
            if (this.ThisDeviceManager.AdvertiserCustomerDetails.CountryCode == "1")
            {
                this.mmAdControl.UseIp = true;
                this.mmAdControl.State = int.Parse(this.ThisDeviceManager.AdvertiserCustomerDetails.State);
                this.mmAdControl.Zip = int.Parse(this.ThisDeviceManager.AdvertiserCustomerDetails.ZIP);
            }

            // Rotation is turned on after every targeting value has been set.
            this.mmAdControl.RotateAds = true;
        }

        private void msgFriend_Click(object sender, EventArgs e)
        {
            // The dialog is seeded with the user's own friend ID and returns the other party's
            // profile ID in FriendDeviceProfileID.
            InputFriendIdForm FriendIDForm = new InputFriendIdForm(this.ThisDeviceManager.FriendID);

            if (FriendIDForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    MessageConversation messageForm = new MessageConversation(FriendIDForm.FriendDeviceProfileID);

                    this.PauseHeartbeat = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    messageForm.ShowDialog();
                    messageForm.Dispose();
                    this.PauseHeartbeat = false;
                    // Requests a heartbeat so a new conversation shows up in the list at once.
                    DoHeartbeat();
                }
                catch
                {
                    // Any failure in opening the conversation, not only a bad ID, ends up here
                    // with the invalid-ID message, and it is not logged.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show("You entered an invalid Friend ID.");
                }
            }
        }

    }
}
